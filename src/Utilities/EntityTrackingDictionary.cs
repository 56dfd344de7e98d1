/*
 * Makes tracking dictionaries copyable. A copy takes over the source's current entries and gets
 * its own clones of every added and removed value, each cast to TInternal so that its Clone can be
 * called. Both Clone methods go through the protected copy constructor.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities.Collections;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
    [System.Serializable]
    public class EntityTrackingDictionary<TKey, TPublic, TInternal> : TrackingDictionary<TKey, TPublic>, IEntityTrackingDictionary<TKey, TPublic>, ICloneable<EntityTrackingDictionary<TKey, TPublic, TInternal>>
        where TInternal : TPublic, ICloneable<TInternal>
    {
        public EntityTrackingDictionary() { }

        public EntityTrackingDictionary(Dictionary<TKey, TPublic> dictionary) : base(dictionary) { }

        protected EntityTrackingDictionary(EntityTrackingDictionary<TKey, TPublic, TInternal> other)
        {
            // The current entries are handed over as they are; only the added and removed values
            // below are cloned.
            SetInitialList(other.Dictionary);

            foreach (var item in other.AddedDictionary)
            {
                // Casting through object lets a TPublic value reach TInternal; a value of any
                // other type throws InvalidCastException here.
                var clone = ((TInternal)(object)item.Value).Clone();
                AddedDictionary.Add(item.Key, clone);
            }

            foreach (var item in other.RemovedDictionary)
            {
                var clone = ((TInternal)(object)item.Value).Clone();
                RemovedDictionary.Add(item.Key, clone);
            }
        }

        IEntityTrackingDictionary<TKey, TPublic> ICloneable<IEntityTrackingDictionary<TKey, TPublic>>.Clone()
        {
            return Clone();
        }

        public EntityTrackingDictionary<TKey, TPublic, TInternal> Clone()
        {
            return new EntityTrackingDictionary<TKey, TPublic, TInternal>(this);
        }
    }
}
