namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// A tracked reference from an entity to one child value: the current value, and the value
    /// it replaced (to be deleted when saved).
    /// </summary>
    public interface IEntityTrackingReference<TPublic, TInternal>
    {
        TPublic Deleted { get; }
    }
}
