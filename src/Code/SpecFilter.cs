/*
 * String constants naming filter keys, nested per entity like SortQuery; each value equals its
 * member name, so renaming a member alone leaves the key text unchanged.
 */
namespace VallaLio.Business.Survey.Code
{
    public struct SpecFilter
    {
        public struct Survey
        {
            public const string Id = "Id";
            public const string Name = "Name";
            public const string Code = "Code";
            public const string Active = "Active";
            public const string Desactive = "Desactive";
            public const string Create = "Create";
            public const string Date = "Date";
        }

        public struct SurveyResponse
        {
            public const string SurveyConsumerId = "SurveyConsumerId";
        }
    }
}
