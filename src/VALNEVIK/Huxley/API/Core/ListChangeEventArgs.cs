using System;
using VALNEVIK.Huxley.Utilities.Collections;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// Tells the owner of a tracked list that an item is about to be added, removed or replaced.
    /// </summary>
    public class ListChangeEventArgs<T> : EventArgs
    {
        public ListChangeEventArgs(ListChangeType changeType, T originalItem)
            : this(changeType, originalItem, default(T))
        {
        }

        public ListChangeEventArgs(ListChangeType changeType, T originalItem, T replacementItem)
        {
            ChangeType = changeType;
            OriginalItem = originalItem;
            ReplacementItem = replacementItem;
        }

        public ListChangeType ChangeType { get; }

        /// <summary>The item added or removed, or the item being replaced.</summary>
        public T OriginalItem { get; }

        /// <summary>The new item of a Replace; default otherwise.</summary>
        public T ReplacementItem { get; }
    }
}
