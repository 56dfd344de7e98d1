/*
 * Extends a change-tracking list of entities with deep cloning that keeps the initial, added and
 * removed lists consistent. Cloning runs through a CloneContext that remembers each original
 * entity and its clone, so an entity that appears in more than one list, or in several collections
 * cloned with the same context, is copied once and every list of the copy points to that one
 * instance. Clone() creates and disposes its own context; Clone(CloneContext) and NewCloneContext
 * let a caller share one across several collections.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Collections;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
    /// <summary>
    /// 	Represents a collection of objects whose changes can be tracked.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Much of the coupling necessary to enable list tracking")]
    public class EntityTrackingCollection<TInterface, TSAPIInterface, TImplementation> : TrackingCollection<TInterface>, IEntityTrackingCollection<TInterface>, ICloneable<EntityTrackingCollection<TInterface, TSAPIInterface, TImplementation>> where TSAPIInterface : TInterface, ICloneable<TSAPIInterface> where TImplementation : class, TSAPIInterface
    {
        public EntityTrackingCollection()
        {
        }

        public EntityTrackingCollection(IEnumerable<TInterface> list)
            : base(list)
        {
        }

        #region Cloning

        protected EntityTrackingCollection(EntityTrackingCollection<TInterface, TSAPIInterface, TImplementation> other, CloneContext cloneContext)
        {
            // The initial items are loaded first, with tracking switched off inside
            // SetInitialList, so the copies count as the starting state rather than as additions;
            // the added and removed lists are then filled directly, resolving through the same
            // context so they reuse those copies.
            SetInitialList(other.InitialList, cloneContext);
            foreach (var addedItem in other.AddedList)
            {
                var clonedItem = cloneContext.Resolve(addedItem);
                AddedList.Add(clonedItem);
            }
            foreach (var addedItem in other.RemovedList)
            {
                var clonedItem = cloneContext.Resolve(addedItem);
                RemovedList.Add(clonedItem);
            }
        }

        protected void SetInitialList(IEnumerable<TInterface> list, CloneContext cloneContext)
        {
            try
            {
                // Tracking is paused so Add does not record these items as changes; the finally
                // block turns it back on even if cloning an item throws.
                DisableTracking();

                foreach (TInterface tTrackable in list)
                {
                    var clone = cloneContext.Resolve(tTrackable);

                    Add(clone);
                }
            }
            finally
            {
                EnableTracking();
            }
        }

        protected IEnumerable<TInterface> InitialList
        {
            get { return Items; }
        }

        #endregion

        #region ICloneable<IEntityTrackingCollection<TInterface>>

        IEntityTrackingCollection<TInterface> ICloneable<IEntityTrackingCollection<TInterface>>.Clone()
        {
            using (CloneContext cloneContext = new CloneContext())
            {
                return new EntityTrackingCollection<TInterface, TSAPIInterface, TImplementation>(this, cloneContext);
            }
        }

        public EntityTrackingCollection<TInterface, TSAPIInterface, TImplementation> Clone()
        {
            using (CloneContext cloneContext = new CloneContext())
            {
                return new EntityTrackingCollection<TInterface, TSAPIInterface, TImplementation>(this, cloneContext);
            }
        }

        public EntityTrackingCollection<TInterface, TSAPIInterface, TImplementation> Clone(CloneContext cloneContext)
        {
            return new EntityTrackingCollection<TInterface, TSAPIInterface, TImplementation>(this, cloneContext);
        }

        public CloneContext NewCloneContext()
        {
            return new CloneContext();
        }

        #endregion

        public class CloneContext : IDisposable
        {
            private readonly Dictionary<TInterface, TSAPIInterface> _clones
                = new Dictionary<TInterface, TSAPIInterface>();

            /// <summary>
            /// Returns the stored clone for an entity already seen; otherwise casts it to
            /// TSAPIInterface, which throws InvalidCastException if it is not one, clones it and
            /// records the pair.
            /// </summary>
            public TSAPIInterface Resolve(TInterface originalEntity)
            {
                if (_clones.ContainsKey(originalEntity))
                {
                    return _clones[originalEntity];
                }
                var originalTSAPIEntity = (TSAPIInterface)originalEntity;
                var clonedItem = originalTSAPIEntity.Clone();

                _clones.Add(originalTSAPIEntity, clonedItem);

                return clonedItem;
            }

            public void Dispose()
            {
                // Clearing the map ends its reuse; a context used after disposal starts cloning
                // afresh.
                _clones.Clear();
            }
        }
    }
}
