// Stand-in for the seed framework's BusinessRulesFaultDetail, which can't be had: only the member the survey service uses.
namespace VallaLio.Seed.NLayer.ExceptionHandling
{
    /// <summary>
    /// Detail of a rule-violation fault: Message says what is wrong.
    /// </summary>
    public class BusinessRulesFaultDetail
    {
        public string Message { get; set; }
    }
}
