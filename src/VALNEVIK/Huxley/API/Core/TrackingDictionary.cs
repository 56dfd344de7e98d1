using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// A dictionary that records which entries were added and removed since its initial entries
    /// were set. Replacing the value of an initial key records the old value as removed and the
    /// new one as added; removing an added key, or adding back a removed key with its old value,
    /// leaves no trace.
    /// </summary>
    [Serializable]
    public class TrackingDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> _dictionary = new Dictionary<TKey, TValue>();
        private readonly Dictionary<TKey, TValue> _added = new Dictionary<TKey, TValue>();
        private readonly Dictionary<TKey, TValue> _removed = new Dictionary<TKey, TValue>();
        private int _trackingSuspended;

        public TrackingDictionary()
        {
        }

        public TrackingDictionary(IDictionary<TKey, TValue> dictionary)
        {
            SetInitialList(dictionary);
        }

        /// <summary>The current entries.</summary>
        public IDictionary<TKey, TValue> Dictionary
        {
            get { return _dictionary; }
        }

        /// <summary>The entries added (or given a new value) since the initial entries were set.</summary>
        public IDictionary<TKey, TValue> AddedDictionary
        {
            get { return _added; }
        }

        /// <summary>The initial entries removed (or replaced) since the initial entries were set.</summary>
        public IDictionary<TKey, TValue> RemovedDictionary
        {
            get { return _removed; }
        }

        /// <summary>
        /// Replaces the entries with <paramref name="dictionary"/> and forgets all changes.
        /// </summary>
        protected void SetInitialList(IDictionary<TKey, TValue> dictionary)
        {
            _dictionary.Clear();
            _added.Clear();
            _removed.Clear();
            if (dictionary == null) return;
            foreach (var pair in dictionary)
            {
                _dictionary.Add(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Stops recording changes (e.g. while the entries are loaded); calls nest with
        /// <see cref="EnableTracking"/>.
        /// </summary>
        public void DisableTracking()
        {
            _trackingSuspended++;
        }

        public void EnableTracking()
        {
            if (_trackingSuspended > 0) _trackingSuspended--;
        }

        protected bool IsTracking
        {
            get { return _trackingSuspended == 0; }
        }

        private void TrackAdded(TKey key, TValue value)
        {
            if (!IsTracking) return;
            TValue removedValue;
            if (_removed.TryGetValue(key, out removedValue) && EqualityComparer<TValue>.Default.Equals(removedValue, value))
            {
                _removed.Remove(key);
                _added.Remove(key);
                return;
            }
            _added[key] = value;
        }

        private void TrackRemoved(TKey key, TValue value)
        {
            if (!IsTracking) return;
            if (_added.Remove(key) && !_removed.ContainsKey(key))
            {
                return;
            }
            if (!_removed.ContainsKey(key))
            {
                _removed.Add(key, value);
            }
        }

        public TValue this[TKey key]
        {
            get { return _dictionary[key]; }
            set
            {
                TValue oldValue;
                if (_dictionary.TryGetValue(key, out oldValue))
                {
                    if (EqualityComparer<TValue>.Default.Equals(oldValue, value)) return;
                    TrackRemoved(key, oldValue);
                }
                _dictionary[key] = value;
                TrackAdded(key, value);
            }
        }

        public ICollection<TKey> Keys
        {
            get { return _dictionary.Keys; }
        }

        public ICollection<TValue> Values
        {
            get { return _dictionary.Values; }
        }

        public int Count
        {
            get { return _dictionary.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(TKey key, TValue value)
        {
            _dictionary.Add(key, value);
            TrackAdded(key, value);
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            Add(item.Key, item.Value);
        }

        public bool Remove(TKey key)
        {
            TValue value;
            if (!_dictionary.TryGetValue(key, out value)) return false;
            _dictionary.Remove(key);
            TrackRemoved(key, value);
            return true;
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            return Contains(item) && Remove(item.Key);
        }

        public void Clear()
        {
            foreach (var key in _dictionary.Keys.ToList())
            {
                Remove(key);
            }
        }

        public bool ContainsKey(TKey key)
        {
            return _dictionary.ContainsKey(key);
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return ((ICollection<KeyValuePair<TKey, TValue>>)_dictionary).Contains(item);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _dictionary.TryGetValue(key, out value);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<TKey, TValue>>)_dictionary).CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return _dictionary.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
