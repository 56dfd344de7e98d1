/*
 * Adds cloning to a change-tracking dictionary whose keys are entities. A copy is built by loading
 * the source's current entries through SetInitialList and then rebuilding the added and removed
 * entries, with each key cloned through its own Clone method and each value carried over
 * unchanged. Both Clone methods return a fresh copy built this way.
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
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Much of the coupling necessary to enable dictionary tracking")]
    public class EntityTrackingDictionary2<TKey, TPublic, TInternal> : TrackingDictionary<TKey, TPublic>, IEntityTrackingDictionary<TKey, TPublic>, ICloneable<EntityTrackingDictionary2<TKey, TPublic, TInternal>> where TInternal : TKey, ICloneable<TInternal>
    {
        public EntityTrackingDictionary2()
        {
        }

        public EntityTrackingDictionary2(Dictionary<TKey, TPublic> dictionary)
            : base(dictionary)
        {
        }

        #region Cloning

        protected EntityTrackingDictionary2(EntityTrackingDictionary2<TKey, TPublic, TInternal> other)
        {
            SetInitialList(other.Dictionary);
            foreach (var addedItem in other.AddedDictionary)
            {
                // Each key is cloned by a separate call with no shared map between entries; the
                // cast throws InvalidCastException if a key is not a TInternal.
                var clonedKey = ((TInternal)addedItem.Key).Clone();
                AddedDictionary.Add(clonedKey, addedItem.Value);
            }

            foreach (var addedItem in other.RemovedDictionary)
            {
                var clonedKey = ((TInternal)addedItem.Key).Clone();
                RemovedDictionary.Add(clonedKey, addedItem.Value);
            }
        }

        #endregion

        #region ICloneable<IEntityTrackingDictionary<TKey, TPublic>>

        IEntityTrackingDictionary<TKey, TPublic> ICloneable<IEntityTrackingDictionary<TKey, TPublic>>.Clone()
        {
            return this.Clone();
        }

        #endregion

        #region ICloneable<EntityTrackingDictionary2<TKey, TPublic, TInternal>>

        public EntityTrackingDictionary2<TKey, TPublic, TInternal> Clone()
        {
            return new EntityTrackingDictionary2<TKey, TPublic, TInternal>(this);
        }

        #endregion
    }
}
