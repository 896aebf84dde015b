/*
 * Data carrier for one survey question with its text, type code, order, score, answer-count bounds
 * and options; Required, OptionsOrientation and the Min/Max counts share names with
 * SurveyQuestionConfiguration.
 */
using VallaLio.Business.Survey.Service.SurveyOptionContext;
using VallaLio.Seed.NLayer.Domain;
using System.Collections.Generic;

namespace VallaLio.Business.Survey.Service.SurveyQuestionContext
{
    public class SurveyQuestionDto : EntityAutoInc
    {
        public string Text { get; set; }

        public string TypeCode { get; set; }

        public int Score { get; set; }

        public int Order { get; set; }

        public string Data { get; set; }

        public bool Required { get; set; }

        public string OptionsOrientation { get; set; }

        public int MinAnswerRequired { get; set; }

        public int MaxAnswerRequired { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null until assigned.
        /// </summary>
        public virtual ICollection<SurveyOptionDto> SurveyOptions { get; set; }
    }
}
