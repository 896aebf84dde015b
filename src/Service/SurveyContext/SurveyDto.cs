using VallaLio.Business.Survey.Service.SurveyQuestionContext;
using VallaLio.Seed.NLayer.Domain;
using System;
using System.Collections.Generic;

namespace VallaLio.Business.Survey.Service.SurveyContext
{
    /// <summary>
    /// Survey header plus its questions, passed whole across the service boundary for create,
    /// update, activate and query calls.
    /// </summary>
    public class SurveyDto : EntityAutoInc
    {
        #region Properties

        /// <summary>
        /// This properties allows to govern when a Survey gets displayed and proposed to Consumer
        /// </summary>
        public DateTimeOffset? ActivatedDate { get; set; }


        public DateTimeOffset? CreatedDate { get; set; }

        /// <summary>
        /// ValidSinceDate and ValidToDate are non-nullable, so an unset value arrives as
        /// DateTimeOffset.MinValue rather than null.
        /// </summary>
        public DateTimeOffset ValidSinceDate { get; set; }

        public DateTimeOffset ValidToDate { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// When questionnaire is not old enough, to become deprecated
        /// This property will be populated!
        /// </summary>
        public DateTimeOffset? DesactivatedDate { get; set; }

        /// <summary>
        /// Populated at the BE for justified censing
        /// </summary>
        public string DesactivatedNote { get; set; }

        /// <summary>
        /// Virtual so an ORM proxy can load questions lazily; it may be null when questions were
        /// not loaded.
        /// </summary>
        public virtual ICollection<SurveyQuestionDto> SurveyQuestions { get; set; }

        /// <summary>
        /// This flag is only used by to create Survey used by the consumer for personnal use
        /// only visible by the consumer
        /// </summary>
        public bool CreateForUser { get; set; }

        #endregion
    }
}
