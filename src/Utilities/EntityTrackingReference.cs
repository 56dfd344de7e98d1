/*
 * Tracks a current and a previous entity value, and can copy itself with both values cloned
 * through their TInternal type; the protected copy constructor backs Clone.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
    [System.Serializable]
    public class EntityTrackingReference<TPublic, TInternal> : TrackingReference<TPublic>, IEntityTrackingReference<TPublic, TInternal>, ICloneable<EntityTrackingReference<TPublic, TInternal>>
        where TInternal : class, TPublic, ICloneable<TInternal>
    {
        public EntityTrackingReference() { }

        public EntityTrackingReference(TPublic e) : base(e) { }

        public EntityTrackingReference(TPublic currentValue, TPublic oldValue) : base(currentValue, oldValue) { }

        protected EntityTrackingReference(EntityTrackingReference<TPublic, TInternal> other)
        {
            // A null current or old value stays null in the copy; only non-null values are cast to
            // TInternal and cloned.
            TInternal value = null;
            var currentValue = (TInternal)(object)other.Value;
            if (currentValue != null)
            {
                value = currentValue.Clone();
            }
            TInternal oldValue = null;
            var previousValue = (TInternal)(object)other.OldValue;
            if (previousValue != null)
            {
                oldValue = previousValue.Clone();
            }
            SetInitialValues(value, oldValue);
        }

        public TPublic Deleted
        {
            get
            {
                // The static object.Equals treats two nulls as equal. With OldValue A and Value B
                // the result is A; with both A it is default(TPublic), which is null for reference
                // types.
                return !Equals(Value,OldValue) ? OldValue : default(TPublic);
            }
        }

        public new EntityTrackingReference<TPublic, TInternal> Clone()
        {
            return new EntityTrackingReference<TPublic, TInternal>(this);
        }
    }
}
