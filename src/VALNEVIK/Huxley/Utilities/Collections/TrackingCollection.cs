using System;
using System.Collections;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Utilities.Collections
{
    /// <summary>
    /// A list that records which items were added to and removed from it since its initial items
    /// were set. An item removed and added back (or added and removed again) leaves no trace.
    /// Each tracked change is announced by <see cref="Changing"/> before it is made.
    /// </summary>
    [Serializable]
    public class TrackingCollection<T> : IList<T>, IReadOnlyList<T>
    {
        private readonly List<T> _items = new List<T>();
        private readonly List<T> _added = new List<T>();
        private readonly List<T> _removed = new List<T>();
        /// <summary>
        /// A nesting count, not a flag: two DisableTracking calls need two EnableTracking calls
        /// before IsTracking is true again.
        /// </summary>
        private int _trackingSuspended;

        /// <summary>
        /// Not serialized, so a deserialized copy starts with no subscribers.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ListChangeEventArgs<T>> Changing;

        public TrackingCollection()
        {
        }

        /// <summary>
        /// A null sequence gives an empty list with no recorded changes.
        /// </summary>
        public TrackingCollection(IEnumerable<T> initialValues)
        {
            SetInitialList(initialValues);
        }

        /// <summary>
        /// The items added since the initial list was set (a snapshot).
        /// </summary>
        public IEnumerable<T> Added
        {
            get { return _added.ToArray(); }
        }

        /// <summary>
        /// The initial items removed since the initial list was set (a snapshot).
        /// </summary>
        public IEnumerable<T> Removed
        {
            get { return _removed.ToArray(); }
        }

        /// <summary>
        /// Edits made through these bypass both the Changing event and the change tracking.
        /// </summary>
        protected IList<T> Items
        {
            get { return _items; }
        }

        protected IList<T> AddedList
        {
            get { return _added; }
        }

        protected IList<T> RemovedList
        {
            get { return _removed; }
        }

        protected bool IsTracking
        {
            get { return _trackingSuspended == 0; }
        }

        /// <summary>
        /// Replaces the items with <paramref name="list"/> and forgets all changes.
        /// </summary>
        protected void SetInitialList(IEnumerable<T> list)
        {
            _items.Clear();
            _added.Clear();
            _removed.Clear();

            // The lists are cleared first, so a null list still empties the collection and forgets
            // all history.
            if (list == null)
                return;

            // The finally re-enables tracking even if enumerating the list throws; the items added
            // before the throw stay.
            try
            {
                DisableTracking();
                foreach (var item in list)
                {
                    Add(item);
                }
            }
            finally
            {
                EnableTracking();
            }
        }

        protected void DisableTracking()
        {
            _trackingSuspended++;
        }

        protected void EnableTracking()
        {
            // Stops at zero. An unmatched call would otherwise push the count below zero, and
            // IsTracking (count == 0) would then read false.
            if (_trackingSuspended > 0)
                _trackingSuspended--;
        }

        /// <summary>
        /// Raised only while tracking, so setting the initial items announces nothing.
        /// </summary>
        private void OnChanging(ListChangeType changeType, T originalItem, T replacementItem)
        {
            if (IsTracking)
                Changing?.Invoke(this, new ListChangeEventArgs<T>(changeType, originalItem, replacementItem));
        }

        private void TrackAdded(T item)
        {
            if (!IsTracking)
                return;

            // Adding back an item that was removed cancels the removal instead of listing it as
            // added. Matching uses Equals and removes one entry, so duplicates are paired one by
            // one.
            if (!_removed.Remove(item))
                _added.Add(item);
        }

        private void TrackRemoved(T item)
        {
            if (!IsTracking)
                return;

            // Removing an item added since the initial list just drops it from Added; only initial
            // items reach Removed.
            if (!_added.Remove(item))
                _removed.Add(item);
        }

        #region IList<T>

        public T this[int index]
        {
            get { return _items[index]; }
            set
            {
                var old = _items[index];
                // The event fires before the list changes, so a handler that throws leaves the
                // item in place.
                OnChanging(ListChangeType.Replace, old, value);
                _items[index] = value;
                // Replacing x with x, or with an equal item, first records x as removed and then
                // cancels it, leaving Added and Removed unchanged.
                TrackRemoved(old);
                TrackAdded(value);
            }
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(T item)
        {
            // The new item travels as the original item; the replacement is default(T).
            OnChanging(ListChangeType.Add, item, default(T));
            _items.Add(item);
            TrackAdded(item);
        }

        public void Insert(int index, T item)
        {
            // Reported as a plain Add; the index is not part of the event.
            OnChanging(ListChangeType.Add, item, default(T));
            _items.Insert(index, item);
            TrackAdded(item);
        }

        public bool Remove(T item)
        {
            var index = _items.IndexOf(item);
            if (index < 0)
                return false;

            // Tracking and the event use the stored instance found by Equals, not the argument,
            // which may be a different but equal object.
            var removed = _items[index];
            OnChanging(ListChangeType.Delete, removed, default(T));
            _items.RemoveAt(index);
            TrackRemoved(removed);
            return true;
        }

        public void RemoveAt(int index)
        {
            // A bad index throws here, before any event fires.
            var item = _items[index];
            OnChanging(ListChangeType.Delete, item, default(T));
            _items.RemoveAt(index);
            TrackRemoved(item);
        }

        public void Clear()
        {
            // Every Delete event fires before anything goes, so a handler that throws part-way
            // leaves the list whole (earlier events have fired).
            var items = _items.ToArray();
            foreach (var item in items)
            {
                OnChanging(ListChangeType.Delete, item, default(T));
            }
            _items.Clear();
            // Tracked after the list is emptied; initial items go to Removed and items added since
            // drop out of Added.
            foreach (var item in items)
            {
                TrackRemoved(item);
            }
        }

        public bool Contains(T item)
        {
            return _items.Contains(item);
        }

        public int IndexOf(T item)
        {
            return _items.IndexOf(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            _items.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
