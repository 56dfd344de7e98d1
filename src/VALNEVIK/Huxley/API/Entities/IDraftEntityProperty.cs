namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// A named value stored against a draft entity.
    /// </summary>
    public interface IDraftEntityProperty
    {
        int DraftEntityId { get; set; }
        string Name { get; set; }
    }
}
