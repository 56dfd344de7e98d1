namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// A value kept per period (register, balance, budget), found by its key.
    /// </summary>
    public interface IPeriodicValue<TKey> : IAggregateRoot
    {
        TKey GetKey();
    }
}
