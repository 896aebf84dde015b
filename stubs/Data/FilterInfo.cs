// Stand-in for the seed framework's FilterInfo, which can't be had: only what the survey service uses.
using System.Collections.Generic;

namespace VallaLio.Seed.NLayer.Data
{
    /// <summary>
    /// Filter keys (SpecFilter names) and their values.
    /// </summary>
    public class FilterInfo : Dictionary<string, string>
    {
    }
}
