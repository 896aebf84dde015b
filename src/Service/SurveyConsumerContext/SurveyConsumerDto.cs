/*
 * Data carrier linking one consumer, by Guid, to one survey, by integer id, with a date.
 */
using VallaLio.Seed.NLayer.Domain;
using System;

namespace VallaLio.Business.Survey.Service.SurveyConsumerContext
{
    public class SurveyConsumerDto : EntityAutoInc
    {
        public Guid ConsumerId { get; set; }

        public int SurveyId { get; set; }

        public DateTimeOffset Date { get; set; }
    }
}
