// Stand-in for the seed framework's EntityAutoInc, which can't be had: only the key the survey service uses.
namespace VallaLio.Seed.NLayer.Domain
{
    /// <summary>
    /// Base of every DTO: Id is the auto-incremented key.
    /// </summary>
    public abstract class EntityAutoInc
    {
        public int Id { get; set; }
    }
}
