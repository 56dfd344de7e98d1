using System;

namespace VALNEVIK.Huxley.Utilities.General
{
    /// <summary>
    /// Holds a value together with the value it had when tracking started (the old value), so a
    /// caller can tell whether, and from what, it was changed.
    /// </summary>
    [Serializable]
    public class TrackingReference<T>
    {
        private T _value;
        private T _oldValue;

        public TrackingReference()
        {
        }

        /// <summary>
        /// Starts tracking with <paramref name="value"/> as both the current and the old value.
        /// </summary>
        public TrackingReference(T value)
            : this(value, value)
        {
        }

        public TrackingReference(T currentValue, T oldValue)
        {
            SetInitialValues(currentValue, oldValue);
        }

        public T Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public T OldValue
        {
            get { return _oldValue; }
        }

        protected void SetInitialValues(T currentValue, T oldValue)
        {
            _value = currentValue;
            _oldValue = oldValue;
        }

        /// <summary>
        /// A new reference with the same current and old values (the values themselves are shared).
        /// </summary>
        public TrackingReference<T> Clone()
        {
            return new TrackingReference<T>(_value, _oldValue);
        }
    }
}
