/*
 * Sealed data carrier for one option entry within a response, pairing the option id and reference
 * with a text Value.
 */
using VallaLio.Business.Survey.Service.SurveyOptionContext;
using VallaLio.Seed.NLayer.Domain;

namespace VallaLio.Business.Survey.Service.SurveyResponseOptionContext
{
    public sealed class SurveyResponseOptionDto : EntityAutoInc
    {
        public int SurveyOptionId { get; set; }

        public SurveyOptionDto SurveyOption { get; set; }

        public string Value { get; set; }
    }
}
