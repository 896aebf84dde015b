/*
 * Keeps surveys, proposals of a survey to a consumer, and accepted answers in three lists that
 * live as long as the service object. A single counter numbers every kind of record. AddSurvey and
 * UpdateSurvey both go through Edit, which copies the caller's fields and numbers questions and
 * options. QuerySurvey and CountSurvey share Filter, which chains lazy Where clauses. QuerySurvey
 * and QuerySurveyResponse end in Page, which sorts by property name through reflection and then
 * cuts out one page. AnswerSurvey needs a survey that was added, activated and proposed to the
 * consumer, and every rule broken surfaces as a FaultException carrying BusinessRulesFaultDetail.
 */
using VallaLio.Business.Survey.Code;
using VallaLio.Business.Survey.Service.SurveyQuestionContext;
using VallaLio.Business.Survey.Service.SurveyResponseContext;
using VallaLio.Business.Survey.Service.SurveyResponseOptionContext;
using VallaLio.Seed.NLayer.Data;
using VallaLio.Seed.NLayer.ExceptionHandling;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;

namespace VallaLio.Business.Survey.Service.SurveyContext
{
    /// <summary>
    /// One instance serves every call and holds surveys, survey consumers and survey responses in
    /// memory for as long as the host runs; it gives every entity its auto-incremented Id.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class SurveyApplicationService : ISurveyApplicationService
    {
        /// <summary>
        /// FindSurvey returns these stored objects themselves, so Edit, ActivateSurvey and
        /// DeactivateSurvey change them in place.
        /// </summary>
        private readonly List<SurveyDto> _surveys = new List<SurveyDto>();

        /// <summary>
        /// One record per AddListSurveyConsumer entry; the same survey and consumer pair can be
        /// stored twice, and lookups take the first match.
        /// </summary>
        private readonly List<SurveyConsumerContext.SurveyConsumerDto> _surveyConsumers =
            new List<SurveyConsumerContext.SurveyConsumerDto>();

        /// <summary>
        /// Holds only answers that passed every check in AnswerSurvey.
        /// </summary>
        private readonly List<SurveyResponseDto> _surveyResponses = new List<SurveyResponseDto>();

        /// <summary>
        /// Pre-incremented by NextId, so the first Id is 1 and 0 can mean "not numbered yet" in
        /// Edit; Ids are unique across all record kinds.
        /// </summary>
        private int _lastId;

        #region Survey

        public SurveyDto AddSurvey(SurveyDto surveyInfo)
        {
            // The survey is numbered before its questions; on a fresh service this gives survey 1,
            // then question 2 with options 3 and 4, then question 5 with option 6.
            var survey = new SurveyDto { Id = NextId(), CreatedDate = DateTimeOffset.Now };
            _surveys.Add(survey);
            return Edit(survey, surveyInfo, false);
        }

        public SurveyDto UpdateSurvey(SurveyDto surveyInfo)
        {
            // Edit leaves CreatedDate, the activation and deactivation dates and the note
            // untouched, so an update cannot change them; an unknown Id faults.
            return Edit(FindSurvey(surveyInfo.Id), surveyInfo, true);
        }

        public bool ActivateSurvey(SurveyDto surveyInfo)
        {
            var survey = FindSurvey(surveyInfo.Id);
            // With no date from the caller, activation counts from now; a later date keeps
            // IsActive false until then.
            survey.ActivatedDate = surveyInfo.ActivatedDate ?? DateTimeOffset.Now;
            // Clearing the deactivation date is what lets a deactivated survey become active
            // again; the note stays.
            survey.DesactivatedDate = null;
            return true;
        }

        public bool DeactivateSurvey(SurveyDto surveyInfo)
        {
            var survey = FindSurvey(surveyInfo.Id);
            // The caller's deactivation date is ignored; the note is overwritten even with null.
            survey.DesactivatedDate = DateTimeOffset.Now;
            survey.DesactivatedNote = surveyInfo.DesactivatedNote;
            return true;
        }

        public ICollection<SurveyDto> QuerySurvey(int pageIndex, int pageSize, ICollection<SortInfo> sortInfo,
            FilterInfo filterInfo)
        {
            return Page(Filter(filterInfo), pageIndex, pageSize, sortInfo);
        }

        public SurveyDto GetSurvey(int surveyId)
        {
            return FindSurvey(surveyId);
        }

        public int CountSurvey(FilterInfo filterInfo = null, string userId = null)
        {
            var surveys = Filter(filterInfo);
            if (!string.IsNullOrEmpty(userId))
            {
                // Guid.Parse throws FormatException, not a business fault, when userId is not a
                // Guid.
                var consumerId = Guid.Parse(userId);
                // Any() counts a survey once even if it was proposed to the same consumer several
                // times.
                surveys = surveys.Where(s => _surveyConsumers.Any(c => c.SurveyId == s.Id && c.ConsumerId == consumerId));
            }
            return surveys.Count();
        }

        /// <summary>Copies what the caller edits; questions and options without an Id (all when adding) get one.</summary>
        private SurveyDto Edit(SurveyDto survey, SurveyDto surveyInfo, bool keepIds)
        {
            survey.Name = surveyInfo.Name;
            survey.Code = surveyInfo.Code;
            survey.Description = surveyInfo.Description;
            survey.ValidSinceDate = surveyInfo.ValidSinceDate;
            survey.ValidToDate = surveyInfo.ValidToDate;
            survey.CreateForUser = surveyInfo.CreateForUser;
            // The caller's list becomes the stored one, so questions left out of an update are
            // dropped.
            survey.SurveyQuestions = surveyInfo.SurveyQuestions ?? new List<SurveyQuestionDto>();
            foreach (var question in survey.SurveyQuestions)
            {
                // Adding passes keepIds false, so even Ids the caller set are replaced; on update
                // only questions with Id 0 get a new one.
                question.Id = keepIds && question.Id != 0 ? question.Id : NextId();
                question.SurveyOptions = question.SurveyOptions ?? new List<SurveyOptionContext.SurveyOptionDto>();
                foreach (var option in question.SurveyOptions)
                {
                    option.Id = keepIds && option.Id != 0 ? option.Id : NextId();
                    // The option is tied to its parent question whatever the caller sent;
                    // AnswerSurvey groups answers by this value.
                    option.SurveyQuestionId = question.Id;
                }
            }
            return survey;
        }

        private IEnumerable<SurveyDto> Filter(FilterInfo filterInfo)
        {
            IEnumerable<SurveyDto> surveys = _surveys;
            // Filters combine as AND, and keys not handled by the switch are ignored.
            foreach (var filter in filterInfo ?? new FilterInfo())
            {
                // Each pass of the loop declares its own value, so every lambda keeps its own
                // filter value; parsing inside the lambdas runs only when the query is enumerated.
                var value = filter.Value;
                switch (filter.Key)
                {
                    case SpecFilter.Survey.Id:
                        surveys = surveys.Where(s => s.Id == int.Parse(value));
                        break;
                    case SpecFilter.Survey.Name:
                        // Case-insensitive substring, so "query" matches "Query A".
                        surveys = surveys.Where(s => s.Name != null && s.Name.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0);
                        break;
                    case SpecFilter.Survey.Code:
                        // Exact, case-sensitive match.
                        surveys = surveys.Where(s => s.Code == value);
                        break;
                    case SpecFilter.Survey.Active:
                        surveys = surveys.Where(s => IsActive(s) == bool.Parse(value));
                        break;
                    case SpecFilter.Survey.Desactive:
                        // Only tests whether a deactivation date is set, not the activation date.
                        surveys = surveys.Where(s => s.DesactivatedDate.HasValue == bool.Parse(value));
                        break;
                    case SpecFilter.Survey.Create:
                        surveys = surveys.Where(s => s.CreateForUser == bool.Parse(value));
                        break;
                    case SpecFilter.Survey.Date:
                        // Parsed at once with the invariant culture; a MinValue bound counts as
                        // open, and both bounds are inclusive.
                        var date = DateTimeOffset.Parse(value, CultureInfo.InvariantCulture);
                        surveys = surveys.Where(s => (s.ValidSinceDate == DateTimeOffset.MinValue || s.ValidSinceDate <= date)
                            && (s.ValidToDate == DateTimeOffset.MinValue || date <= s.ValidToDate));
                        break;
                }
            }
            return surveys;
        }

        private static bool IsActive(SurveyDto survey)
        {
            // ActivatedDate is nullable, and a lifted comparison with null is false, so a survey
            // never activated is inactive; the validity dates play no part.
            return survey.ActivatedDate <= DateTimeOffset.Now && !survey.DesactivatedDate.HasValue;
        }

        private SurveyDto FindSurvey(int surveyId)
        {
            return _surveys.FirstOrDefault(s => s.Id == surveyId) ?? throw Fault("Survey " + surveyId + " does not exist.");
        }

        #endregion

        #region SurveyResponse

        public SurveyResponseDto AnswerSurvey(SurveyResponseDto surveyResponse)
        {
            // The checks run in order: survey exists, is active, was proposed to the consumer,
            // each option belongs to it, each question's count fits.
            var survey = FindSurvey(surveyResponse.SurveyId);
            if (!IsActive(survey))
                throw Fault("Survey " + survey.Id + " is not active.");
            var surveyConsumer = _surveyConsumers.FirstOrDefault(c => c.SurveyId == survey.Id && c.ConsumerId == surveyResponse.ConsumerId)
                ?? throw Fault("Survey " + survey.Id + " was not proposed to consumer " + surveyResponse.ConsumerId + ".");
            var options = survey.SurveyQuestions.SelectMany(q => q.SurveyOptions).ToList();
            var responseOptions = surveyResponse.SurveyResponsesOption ?? new List<SurveyResponseOptionDto>();
            foreach (var responseOption in responseOptions)
            {
                // The counter advances before the option is checked, so a rejected answer still
                // uses up Ids.
                responseOption.Id = NextId();
                // The stored option is linked, so score and question come from the survey, not
                // from the caller.
                responseOption.SurveyOption = options.FirstOrDefault(o => o.Id == responseOption.SurveyOptionId)
                    ?? throw Fault("Option " + responseOption.SurveyOptionId + " is not an option of survey " + survey.Id + ".");
            }
            foreach (var question in survey.SurveyQuestions)
            {
                // Choosing the same option twice counts as two answers.
                var answers = responseOptions.Count(r => r.SurveyOption.SurveyQuestionId == question.Id);
                // No answers fail only when the question is Required; otherwise the count must
                // reach MinAnswerRequired, and MaxAnswerRequired caps it only when above 0. For
                // Min 1, Max 1, two options give 2 > 1 and fault.
                if (answers == 0 ? question.Required
                    : answers < question.MinAnswerRequired || question.MaxAnswerRequired > 0 && answers > question.MaxAnswerRequired)
                    throw Fault("Question " + question.Id + " is not answered as it requires: " + answers + " options given.");
            }
            surveyResponse.Id = NextId();
            surveyResponse.Date = DateTimeOffset.Now;
            // This is the proposal record's Id, not the consumer Guid; QuerySurveyResponse filters
            // on it.
            surveyResponse.SurveyConsumerId = surveyConsumer.Id;
            surveyResponse.SurveyConsumer = surveyConsumer;
            surveyResponse.SurveyResponsesOption = responseOptions;
            // For example, options scoring 2 and 10 give 12.
            surveyResponse.ScoreValue = responseOptions.Sum(r => r.SurveyOption.Score);
            _surveyResponses.Add(surveyResponse);
            return surveyResponse;
        }

        public ICollection<SurveyConsumerContext.SurveyConsumerDto> AddListSurveyConsumer(
            ICollection<SurveyConsumerContext.SurveyConsumerDto> surveyConsumerDtoList)
        {
            // Every survey Id is checked before anything is stored, so one unknown Id adds none of
            // the list.
            foreach (var surveyConsumer in surveyConsumerDtoList)
                FindSurvey(surveyConsumer.SurveyId);
            foreach (var surveyConsumer in surveyConsumerDtoList)
            {
                // The caller's own objects are numbered, dated and stored, then returned.
                surveyConsumer.Id = NextId();
                surveyConsumer.Date = DateTimeOffset.Now;
                _surveyConsumers.Add(surveyConsumer);
            }
            return surveyConsumerDtoList;
        }

        public SurveyResponseDto GetSurveyResponse(int responseId)
        {
            return _surveyResponses.FirstOrDefault(r => r.Id == responseId)
                ?? throw Fault("Survey response " + responseId + " does not exist.");
        }

        public ICollection<SurveyResponseDto> QuerySurveyResponse(int pageIndex, int pageSize, ICollection<SortInfo> sortInfo,
            FilterInfo filterInfo)
        {
            IEnumerable<SurveyResponseDto> responses = _surveyResponses;
            // The consumer filter is the only key read here; int.Parse runs lazily for each
            // response.
            if (filterInfo != null && filterInfo.TryGetValue(SpecFilter.SurveyResponse.SurveyConsumerId, out var surveyConsumerId))
                responses = responses.Where(r => r.SurveyConsumerId == int.Parse(surveyConsumerId));
            return Page(responses, pageIndex, pageSize, sortInfo);
        }

        #endregion

        /// <summary>Sorts by each SortInfo in turn, then takes the 0-based page pageIndex of pageSize items.</summary>
        private static ICollection<T> Page<T>(IEnumerable<T> items, int pageIndex, int pageSize, ICollection<SortInfo> sortInfo)
        {
            // A constant key gives an ordered sequence that ThenBy can extend; because OrderBy is
            // stable, insertion order remains when no sort is given or for ties.
            var sorted = items.OrderBy(item => 0);
            foreach (var sort in sortInfo ?? new List<SortInfo>())
            {
                // GetProperty matches a public property name exactly, including case.
                var property = typeof(T).GetProperty(sort.PropertyName);
                // Values are boxed and compared by the default comparer, so the property type must
                // be comparable.
                Func<T, object> key = item => property.GetValue(item);
                sorted = sort.Descending ? sorted.ThenByDescending(key) : sorted.ThenBy(key);
            }
            // Page 1 of size 2 skips 2 items and takes up to 2.
            return sorted.Skip(pageIndex * pageSize).Take(pageSize).ToList();
        }

        private int NextId()
        {
            return ++_lastId;
        }

        private static FaultException<BusinessRulesFaultDetail> Fault(string message)
        {
            // The same message goes in the detail and the fault reason; callers read
            // Detail.Message.
            return new FaultException<BusinessRulesFaultDetail>(new BusinessRulesFaultDetail { Message = message }, message);
        }
    }
}
