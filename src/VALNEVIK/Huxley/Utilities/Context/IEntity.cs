namespace VALNEVIK.Huxley.Utilities.Context
{
    /// <summary>
    /// An entity the data context tracks and hands its services to.
    /// </summary>
    public interface IEntity : IEntityServices
    {
    }
}
