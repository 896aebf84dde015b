/*
 * String constants naming the fields a query can sort by, nested per entity so callers write
 * SortQuery.Survey.Name; each value equals its member name.
 */
namespace VallaLio.Business.Survey.Code
{
    public struct SortQuery
    {
        public struct Survey
        {
            public const string Name = "Name";
            public const string Description = "Description";
            public const string Code = "Code";
            public const string DesactivatedDate = "DesactivatedDate";
            public const string CreatedDate = "CreatedDate";
            public const string ActivatedDate = "ActivatedDate";
            public const string DesactivatedNote = "DesactivatedNote";
        }

        /// <summary>
        /// Responses have a single sort key, the Id.
        /// </summary>
        public struct SurveyResponse
        {
            public const string Id = "Id";
        }
    }
}
