/*
 * Holds an option's order, text, score and free-form data string, and ties it to one survey
 * question both by SurveyQuestionId and by a SurveyQuestion reference.
 */
using VallaLio.Business.Survey.Service.SurveyQuestionContext;
using VallaLio.Seed.NLayer.Domain;

namespace VallaLio.Business.Survey.Service.SurveyContext
{
    public class SurveyOptionDto : EntityAutoInc
    {
        public int Order { get; set; }
        public string Text { get; set; }
        public int Score { get; set; }
        public string Data { get; set; }
        public int SurveyQuestionId { get; set; }

        public virtual SurveyQuestionDto SurveyQuestion { get; set; } 
        public SurveyOptionDto() { }
    }
}
