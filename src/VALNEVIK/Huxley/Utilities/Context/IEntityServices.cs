using System;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.Utilities.Context
{
    /// <summary>
    /// The services a tracked entity gets from the context that tracks it: the lazy loader, the
    /// load invoker and the change detector. The context sets them when it starts tracking the
    /// entity and clears them when the entity is detached.
    /// </summary>
    public interface IEntityServices
    {
        /// <summary>
        /// Each factory is called only for a service the entity does not hold yet.
        /// </summary>
        void SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges);

        void ClearServices();

        /// <summary>
        /// Tells the tracking context that the entity changed; does nothing when untracked.
        /// </summary>
        void ForceDetectChanges();

        /// <summary>
        /// Sets the key back to 0 so the entity is inserted as a new row.
        /// </summary>
        void ResetEntityId();

        /// <summary>
        /// The stored key: 0 (or negative) for an entity that has not been saved.
        /// </summary>
        int RealId { get; }
    }
}
