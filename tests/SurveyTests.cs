/*
 * Covers survey records through the running service: adding and reading back, updating without
 * losing dates, how activation and deactivation show in the filters, filtering with sort and
 * paging, and counting surveys proposed to one consumer.
 */
using VallaLio.Business.Survey.Code;
using VallaLio.Business.Survey.Service.SurveyContext;
using VallaLio.Seed.NLayer.Data;
using System;
using System.Linq;
using Xunit;
using SurveyConsumerDto = VallaLio.Business.Survey.Service.SurveyConsumerContext.SurveyConsumerDto;

namespace VallaLio.Business.Survey.Tests
{
    public class SurveyTests : ServiceTest
    {
        public SurveyTests() : base(8741)
        {
        }

        [Fact]
        public void AddedSurveyReadsBack()
        {
            var read = Service.GetSurvey(Service.AddSurvey(NewSurvey("C1")).Id);

            Assert.Equal("C1", read.Code);
            Assert.NotNull(read.CreatedDate);
            var question = read.SurveyQuestions.First();
            Assert.All(question.SurveyOptions, o => Assert.Equal(question.Id, o.SurveyQuestionId));
            // The survey's three options get three different Ids.
            Assert.Equal(3, read.SurveyQuestions.SelectMany(q => q.SurveyOptions).Select(o => o.Id).Distinct().Count());
            Fault(() => Service.GetSurvey(9999));
        }

        [Fact]
        public void UpdateKeepsCreationAndActivationDates()
        {
            var survey = Service.AddSurvey(NewSurvey("C2"));
            var activated = new DateTimeOffset(2026, 1, 2, 0, 0, 0, TimeSpan.Zero);
            // Only the Id and a fixed activation date are sent.
            Service.ActivateSurvey(new SurveyDto { Id = survey.Id, ActivatedDate = activated });
            survey.Name = "Renamed";
            // Clearing CreatedDate on the local copy shows UpdateSurvey ignores it.
            survey.CreatedDate = null;

            var updated = Service.UpdateSurvey(survey);

            Assert.Equal("Renamed", Service.GetSurvey(survey.Id).Name);
            Assert.Equal(activated, updated.ActivatedDate);
            Assert.NotNull(updated.CreatedDate);
            Fault(() => Service.UpdateSurvey(new SurveyDto { Id = 9999 }));
        }

        [Fact]
        public void ActivateAndDeactivateShowInTheFilters()
        {
            var survey = Service.AddSurvey(NewSurvey("C3"));
            // The Code filter narrows counts to this survey, combined with the flag under test.
            Func<string, int> count = key => Service.CountSurvey(new FilterInfo { { SpecFilter.Survey.Code, "C3" }, { key, "true" } });
            Assert.Equal(0, count(SpecFilter.Survey.Active));

            Service.ActivateSurvey(survey);
            Assert.Equal(1, count(SpecFilter.Survey.Active));
            survey.DesactivatedNote = "Outdated";
            Service.DeactivateSurvey(survey);
            Assert.Equal(0, count(SpecFilter.Survey.Active));
            Assert.Equal(1, count(SpecFilter.Survey.Desactive));
            Assert.Equal("Outdated", Service.GetSurvey(survey.Id).DesactivatedNote);
            // Activating again clears the deactivation date, so the survey counts as active.
            Service.ActivateSurvey(survey);
            Assert.Equal(1, count(SpecFilter.Survey.Active));
        }

        [Fact]
        public void QueryFiltersSortsDescendingAndPages()
        {
            foreach (var name in new[] { "B", "A", "C", "Expired" })
            {
                var survey = NewSurvey(name);
                survey.Name = "Query " + name;
                // Only Expired has an end before the queried date; MinValue leaves the others
                // open.
                survey.ValidToDate = name == "Expired" ? new DateTimeOffset(2020, 1, 1, 0, 0, 0, TimeSpan.Zero) : DateTimeOffset.MinValue;
                Service.AddSurvey(survey);
            }
            var sort = new[] { new SortInfo { PropertyName = SortQuery.Survey.Name, Descending = true } };
            // The lowercase name filter matches all four, and the date filter drops Expired.
            var filter = new FilterInfo { { SpecFilter.Survey.Name, "query" }, { SpecFilter.Survey.Date, "2026-06-01" } };

            // Descending by name gives C, B, A; page 0 holds the first two.
            Assert.Equal(new[] { "Query C", "Query B" }, Service.QuerySurvey(0, 2, sort, filter).Select(s => s.Name));
            Assert.Equal(new[] { "Query A" }, Service.QuerySurvey(1, 2, sort, filter).Select(s => s.Name));
        }

        [Fact]
        public void CountForAConsumerCountsWhatIsProposedToIt()
        {
            var consumerId = Guid.NewGuid();
            Service.AddSurvey(NewSurvey("C5"));
            // Both surveys share a code, but only this one is proposed.
            var proposed = Service.AddSurvey(NewSurvey("C5")).Id;
            Service.AddListSurveyConsumer(new[] { new SurveyConsumerDto { SurveyId = proposed, ConsumerId = consumerId } });

            var filter = new FilterInfo { { SpecFilter.Survey.Code, "C5" } };
            Assert.Equal(2, Service.CountSurvey(filter));
            Assert.Equal(1, Service.CountSurvey(filter, consumerId.ToString()));
        }
    }
}
