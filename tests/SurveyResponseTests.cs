/*
 * Covers proposals and answers through the running service: a proposed and active survey scores an
 * answer, and each rule AnswerSurvey enforces yields its own fault message.
 */
using VallaLio.Business.Survey.Code;
using VallaLio.Business.Survey.Service.SurveyContext;
using VallaLio.Business.Survey.Service.SurveyResponseContext;
using VallaLio.Business.Survey.Service.SurveyResponseOptionContext;
using VallaLio.Seed.NLayer.Data;
using System;
using System.Linq;
using Xunit;
using SurveyConsumerDto = VallaLio.Business.Survey.Service.SurveyConsumerContext.SurveyConsumerDto;

namespace VallaLio.Business.Survey.Tests
{
    public class SurveyResponseTests : ServiceTest
    {
        /// <summary>
        /// A new Guid per test instance, used as the consumer for every proposal and answer in that
        /// test.
        /// </summary>
        private readonly Guid _consumerId = Guid.NewGuid();

        public SurveyResponseTests() : base(8742)
        {
        }

        private SurveyDto Survey(bool active, bool proposed)
        {
            // Activation uses only the Id from the returned survey, and its null ActivatedDate
            // means now.
            var survey = Service.AddSurvey(NewSurvey("R"));
            if (active)
                Service.ActivateSurvey(survey);
            if (proposed)
                Service.AddListSurveyConsumer(new[] { new SurveyConsumerDto { SurveyId = survey.Id, ConsumerId = _consumerId } });
            return survey;
        }

        private SurveyResponseDto Answer(SurveyDto survey, SurveyDto of, params int[] options)
        {
            // Option Ids come from of while SurveyId comes from survey, so a test can send another
            // survey's options; indexes 0 and 1 belong to the required question and 2 to the
            // optional one.
            var ids = of.SurveyQuestions.SelectMany(q => q.SurveyOptions).Select(o => o.Id).ToList();
            return Service.AnswerSurvey(new SurveyResponseDto
            {
                SurveyId = survey.Id,
                ConsumerId = _consumerId,
                SurveyResponsesOption = options.Select(i => new SurveyResponseOptionDto { SurveyOptionId = ids[i] }).ToList()
            });
        }

        [Fact]
        public void ProposeASurveyToTwoConsumers()
        {
            var surveyId = Survey(false, false).Id;

            var stored = Service.AddListSurveyConsumer(new[]
            {
                new SurveyConsumerDto { SurveyId = surveyId, ConsumerId = Guid.NewGuid() },
                new SurveyConsumerDto { SurveyId = surveyId, ConsumerId = Guid.NewGuid() }
            });

            // Both proposals get a distinct, nonzero Id.
            Assert.Equal(2, stored.Select(c => c.Id).Distinct().Count(id => id != 0));
            Assert.All(stored, c => Assert.NotEqual(default(DateTimeOffset), c.Date));
            Fault(() => Service.AddListSurveyConsumer(new[] { new SurveyConsumerDto { SurveyId = 9999 } }));
        }

        [Fact]
        public void AnsweredSurveyIsScoredAndReadsBack()
        {
            var survey = Survey(true, true);

            // Options 1 and 2 score 2 and 10, giving 12.
            var response = Answer(survey, survey, 1, 2);

            Assert.Equal(12, response.ScoreValue);
            Assert.Equal(survey.Id, response.SurveyConsumer.SurveyId);
            Assert.Equal(12, Service.GetSurveyResponse(response.Id).ScoreValue);
            // Filtering uses the proposal record Id that AnswerSurvey wrote back.
            var filter = new FilterInfo { { SpecFilter.SurveyResponse.SurveyConsumerId, response.SurveyConsumerId.ToString() } };
            var sort = new[] { new SortInfo { PropertyName = SortQuery.SurveyResponse.Id } };
            Assert.Equal(new[] { response.Id }, Service.QuerySurveyResponse(0, 10, sort, filter).Select(r => r.Id));
            Fault(() => Service.GetSurveyResponse(9999));
        }

        [Fact]
        public void AnswerBreakingARuleFaults()
        {
            var survey = Survey(true, true);
            var notProposed = Survey(true, false);
            var inactive = Survey(false, true);

            // notProposed is active, so it passes the activity check and fails at the proposal
            // check.
            Assert.Contains("not proposed", Fault(() => Answer(notProposed, notProposed, 0)));
            // inactive is proposed but fails the earlier activity check.
            Assert.Contains("not active", Fault(() => Answer(inactive, inactive, 0)));
            Assert.Contains("not an option", Fault(() => Answer(survey, notProposed, 0)));
            // Only the optional question's option leaves the required question with 0 answers.
            Assert.Contains("0 options given", Fault(() => Answer(survey, survey, 2)));
            // Both options of the one-answer question exceed its maximum of 1.
            Assert.Contains("2 options given", Fault(() => Answer(survey, survey, 0, 1)));
        }
    }
}
