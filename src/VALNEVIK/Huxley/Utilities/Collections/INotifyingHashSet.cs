using System.Collections;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.Utilities.Collections
{
    /// <summary>
    /// The untyped view of <see cref="NotifyingHashSet{T}"/> the data context uses to hand the
    /// owning entity's services to each collection navigation.
    /// </summary>
    public interface INotifyingHashSet : IEnumerable
    {
        void InjectEntityServices(IEntityServices owner);
    }
}
