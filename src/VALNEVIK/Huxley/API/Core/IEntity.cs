namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// Anything with a database identity.
    /// </summary>
    public interface IEntity
    {
        int Id { get; }
    }
}
