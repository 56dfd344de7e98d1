namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// The business object at the root of an aggregate: the unit that repositories load and save.
    /// </summary>
    public interface IAggregateRoot : IBusinessObject
    {
    }
}
