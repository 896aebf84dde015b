// Stand-in for the seed framework's SortInfo, which can't be had: only the members the survey service uses.
namespace VallaLio.Seed.NLayer.Data
{
    /// <summary>
    /// One sort key: PropertyName is a SortQuery value and must match a DTO property name exactly.
    /// </summary>
    public class SortInfo
    {
        public string PropertyName { get; set; }

        public bool Descending { get; set; }
    }
}
