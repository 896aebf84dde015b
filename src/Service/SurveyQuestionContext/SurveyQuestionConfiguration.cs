/*
 * XML-serializable settings for a survey question, written under the root element SurveyQuestion;
 * each ParentQuestion wraps a TriggerOptionsParentQuestion, which holds a list of option ids.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace VallaLio.Business.Survey.Service.SurveyQuestionContext
{
    [Serializable]
    [XmlRoot(ElementName = "SurveyQuestion")]
    public class SurveyQuestionConfiguration
    {
        /// <summary>
        /// Sets the list and the string to empty rather than null.
        /// </summary>
        public SurveyQuestionConfiguration()
        {
            ParentQuestions = new List<ParentQuestion>();
            ExcludeScore = string.Empty;
        }

        public bool Required { get; set; }

        public List<ParentQuestion> ParentQuestions { get; set; }

        public string OptionsOrientation { get; set; }

        public int MinAnswerRequired { get; set; }

        public int MaxAnswerRequired { get; set; }

        public string ExcludeScore { get; set; }
    }

    public class ParentQuestion
    {

        public TriggerOptionsParentQuestion TriggerOptionsParentQuestion { get; set; }
    }

    public class TriggerOptionsParentQuestion
    {
        /// <summary>
        /// XmlElement writes the list as repeated SurveyOptionId elements, with no wrapping element
        /// around them.
        /// </summary>
        [XmlElement("SurveyOptionId")]
        public List<int> SurveyOptionIds { get; set; }
    }
}
