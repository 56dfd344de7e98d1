/*
 * Collects items to insert and items to delete. It can combine with another change list so the
 * pending sets become the duplicate-free union of both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    [Serializable]
    internal sealed class ChangeList<T> : IChangeList<T>
    {
        private readonly List<T> _insertedList = new List<T>();
        private readonly List<T> _deletedList  = new List<T>();
        /// <summary>
        /// Set only by MergeWith; while null, ItemsToInsert and ItemsToDelete return just this
        /// list's own items.
        /// </summary>
        private IChangeList<T>   _mergedList;

        public ChangeList()
            : this(null, null)
        {
        }

        public ChangeList(IEnumerable<T> toInsert, IEnumerable<T> toDelete)
        {
            if (toInsert != null)
                _insertedList.AddRange(toInsert);
            if (toDelete != null)
                _deletedList.AddRange(toDelete);
            _mergedList = null;
        }

        public List<T> InsertList
        {
            get
            {
                return this._insertedList;
            }
        }

        public List<T> DeleteList
        {
            get
            {
                return this._deletedList;
            }
        }

        public IEnumerable<T> ItemsToInsert
        {
            get
            {
                // Union is evaluated lazily and drops duplicates by default equality: own {a, b}
                // merged with {b, c} yields {a, b, c}.
                return _insertedList.Union(_mergedList != null ? _mergedList.ItemsToInsert : Enumerable.Empty<T>());
            }
        }

        public IEnumerable<T> ItemsToDelete
        {
            get
            {
                return _deletedList.Union(_mergedList != null ? _mergedList.ItemsToDelete : Enumerable.Empty<T>());
            }

        }

        /// <summary>
        /// Links cs into this instance, replacing any earlier link, then returns a new list whose
        /// constructor copies the combined items at once. That copy won't see later changes to
        /// either source.
        /// </summary>
        public IChangeList<T> MergeWith(IChangeList<T> cs)
        {
            _mergedList = cs;
            return new ChangeList<T>(this.ItemsToInsert, this.ItemsToDelete);
        }
    }
}
