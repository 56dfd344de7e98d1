namespace VALNEVIK.Huxley.Utilities.Context
{
    /// <summary>
    /// An entity of the business data context (a mapped table row), with the services the
    /// context hands it.
    /// </summary>
    public interface IBusinessEntity : IEntityServices
    {
    }
}
