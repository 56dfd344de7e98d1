using System;
using System.Collections;
using System.Collections.Generic;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.Utilities.Collections
{
    /// <summary>
    /// The collection behind an entity's collection navigation. Adding an item calls the attach
    /// callback (which sets the item's back-reference to the owner), removing one calls the detach
    /// callback (which clears it); both then tell the owner's context to detect changes.
    /// Items are compared by reference, as EF Core does, and enumerate in the order they were added.
    /// </summary>
    [Serializable]
    public class NotifyingHashSet<T> : ICollection<T>, IReadOnlyCollection<T>, INotifyingHashSet
    {
        private readonly List<T> _items = new List<T>();
        private readonly HashSet<T> _members = new HashSet<T>(ReferenceEqualityComparer.Instance as IEqualityComparer<T> ?? EqualityComparer<T>.Default);
        private readonly Action<T> _onAttach;
        private readonly Action<T> _onDetach;

        [NonSerialized]
        private IEntityServices _owner;

        public NotifyingHashSet()
        {
        }

        /// <summary>
        /// A set holding <paramref name="items"/>, with no owner and no callbacks until the owner
        /// takes it (<see cref="InjectEntityServices"/>).
        /// </summary>
        public NotifyingHashSet(IEnumerable<T> items)
        {
            if (items == null)
                return;

            foreach (var item in items)
            {
                if (item != null && _members.Add(item))
                    _items.Add(item);
            }
        }

        public NotifyingHashSet(IEntityServices owner)
            : this(owner, null, null)
        {
        }

        public NotifyingHashSet(IEntityServices owner, Action<T> onAttach, Action<T> onDetach)
        {
            _owner = owner;
            _onAttach = onAttach;
            _onDetach = onDetach;
        }

        /// <summary>
        /// Makes <paramref name="owner"/> the entity whose context is told of changes to the set.
        /// </summary>
        public void InjectEntityServices(IEntityServices owner)
        {
            _owner = owner;
        }

        public int Count => _items.Count;

        public bool IsReadOnly => false;

        /// <summary>
        /// Adds the item unless it is already in the set; returns whether it was added.
        /// </summary>
        public bool Add(T item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            if (!_members.Add(item))
                return false;

            _items.Add(item);
            _onAttach?.Invoke(item);
            _owner?.ForceDetectChanges();
            return true;
        }

        void ICollection<T>.Add(T item)
        {
            Add(item);
        }

        public bool Remove(T item)
        {
            if (item == null || !_members.Remove(item))
                return false;

            var comparer = _members.Comparer;
            _items.RemoveAt(_items.FindIndex(x => comparer.Equals(x, item)));
            _onDetach?.Invoke(item);
            _owner?.ForceDetectChanges();
            return true;
        }

        /// <summary>
        /// Removes every item, calling the detach callback for each.
        /// </summary>
        public void Clear()
        {
            var items = _items.ToArray();
            _items.Clear();
            _members.Clear();

            foreach (var item in items)
            {
                _onDetach?.Invoke(item);
            }

            if (items.Length > 0)
                _owner?.ForceDetectChanges();
        }

        public bool Contains(T item)
        {
            return item != null && _members.Contains(item);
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
    }
}
