using VallaLio.Business.Survey.Service.SurveyConsumerContext;
using VallaLio.Business.Survey.Service.SurveyResponseContext;
using VallaLio.Seed.NLayer.Data;
using VallaLio.Seed.NLayer.ExceptionHandling;
using System.Collections.Generic;
using System.ServiceModel;

namespace VallaLio.Business.Survey.Service.SurveyContext
{
    /// <summary>
    /// WCF service contract shared by client and server; renaming or reordering operations changes
    /// the wire contract, so both sides must be redeployed together. Operations marked with
    /// FaultContract report rule violations as BusinessRulesFaultDetail faults rather than plain
    /// exceptions.
    /// </summary>
    [ServiceContract]
    public interface ISurveyApplicationService
    {
        # region Survey

        /// <summary>
        ///     Creates a new survey.
        /// </summary>
        /// <param name="surveyInfo"> information about new Survey. </param>
        [OperationContract]
        [FaultContract(typeof(BusinessRulesFaultDetail))]
        SurveyDto AddSurvey(SurveyDto surveyInfo);

        /// <summary>
        ///     Update an existing survey.
        /// </summary>
        /// <param name="surveyInfo"> information about Survey to update. </param>
        [OperationContract]
        [FaultContract(typeof(BusinessRulesFaultDetail))]
        SurveyDto UpdateSurvey(SurveyDto surveyInfo);

        /// <summary>
        ///     Activate an exising survey.
        /// </summary>
        /// <param name="surveyInfo"> information about Survey to activate. </param>
        [OperationContract]
        [FaultContract(typeof(BusinessRulesFaultDetail))]
        bool ActivateSurvey(SurveyDto surveyInfo);

        /// <summary>
        ///     Deactivate an existing survey.
        /// </summary>
        /// <param name="surveyInfo"> information about Survey to deactivate. </param>
        [OperationContract]
        [FaultContract(typeof(BusinessRulesFaultDetail))]
        bool DeactivateSurvey(SurveyDto surveyInfo);

        /// <summary>
        ///     Get a list of Survey
        /// </summary>
        /// <param name="filterInfo"> Query filter </param>
        [OperationContract]
        ICollection<SurveyDto> QuerySurvey(int pageIndex, int pageSize, ICollection<SortInfo> sortInfo,
            FilterInfo filterInfo);

        /// <summary>
        ///     Get Survey Detail by Id
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(BusinessRulesFaultDetail))]
        SurveyDto GetSurvey(int surveyId);

        /// <summary>
        ///     Count the number of the Survey
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(BusinessRulesFaultDetail))]
        int CountSurvey(FilterInfo filterInfo = null, string userId = null);

        #endregion

        #region SurveyResponse

        /// <summary>
        ///     Creates a new survey response.
        /// </summary>
        /// <param name="surveyResponse"> information about new Survey Response. </param>
        [OperationContract]
        [FaultContract(typeof(BusinessRulesFaultDetail))]
        SurveyResponseDto AnswerSurvey(SurveyResponseDto surveyResponse);

        /// <summary>
        ///     Creates a list of survey consumersXsurveys.
        /// </summary>
        /// <param name="surveyConsumerDtoList"> information about List Consumer and Survey </param>
        [OperationContract]
        [FaultContract(typeof(BusinessRulesFaultDetail))]
        ICollection<SurveyConsumerContext.SurveyConsumerDto> AddListSurveyConsumer(
            ICollection<SurveyConsumerContext.SurveyConsumerDto> surveyConsumerDtoList);

        /// <summary>
        ///     Get Survey Response Detail by Id
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(BusinessRulesFaultDetail))]
        SurveyResponseDto GetSurveyResponse(int responseId);

        /// <summary>
        ///     Get a list of Survey Response
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(BusinessRulesFaultDetail))]
        ICollection<SurveyResponseDto> QuerySurveyResponse(int pageIndex, int pageSize, ICollection<SortInfo> sortInfo,
            FilterInfo filterInfo);

        #endregion
    }
}
