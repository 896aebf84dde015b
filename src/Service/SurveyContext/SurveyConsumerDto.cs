/*
 * Holds one link between a consumer, keyed by Guid, and a survey, keyed by its integer id.
 */
using System;
using VallaLio.Seed.NLayer.Domain;

namespace VallaLio.Business.Survey.Service.SurveyContext
{
    public class SurveyConsumerDto : EntityAutoInc
    {
        public Guid ConsumerId { get; set; }
        public int SurveyId { get; set; }

        public SurveyConsumerDto() { }
    }
}
