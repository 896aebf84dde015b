/*
 * Data carrier for one response to a survey, with its data, date, a score value, its option
 * entries and the consumer-survey link.
 */
using VallaLio.Business.Survey.Service.SurveyConsumerContext;
using VallaLio.Business.Survey.Service.SurveyResponseOptionContext;
using VallaLio.Seed.NLayer.Domain;
using System;
using System.Collections.Generic;

namespace VallaLio.Business.Survey.Service.SurveyResponseContext
{
    public class SurveyResponseDto : EntityAutoInc
    {
        public string Data { get; set; }

        public DateTimeOffset Date { get; set; }

        public int ScoreValue { get; set; }

        /// <summary>
        /// The SurveyConsumerId link and the flat ConsumerId/SurveyId pair both identify who
        /// answered which survey; nothing in this class keeps them in step.
        /// </summary>
        public int SurveyConsumerId { get; set; }

        public virtual SurveyConsumerDto SurveyConsumer { get; set; }

        public virtual ICollection<SurveyResponseOptionDto> SurveyResponsesOption { get; set; }

        public Guid ConsumerId { get; set; }

        public int SurveyId { get; set; }
    }
}
