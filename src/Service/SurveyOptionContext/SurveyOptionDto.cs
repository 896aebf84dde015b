/*
 * Data carrier for one answer choice of a survey question, holding both the question's integer id
 * and a navigation reference to that question.
 */
using VallaLio.Business.Survey.Service.SurveyQuestionContext;
using VallaLio.Seed.NLayer.Domain;

namespace VallaLio.Business.Survey.Service.SurveyOptionContext
{
    public class SurveyOptionDto : EntityAutoInc
    {
        public int Order { get; set; }

        public string Text { get; set; }

        public int Score { get; set; }

        public string Data { get; set; }

        public int SurveyQuestionId { get; set; }

        public virtual SurveyQuestionDto SurveyQuestion { get; set; }
    }
}
