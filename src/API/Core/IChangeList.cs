namespace VALNEVIK.Huxley.BusinessLayer.API.Core
{
    using System.Collections.Generic;

    /// <summary>
    /// Used for tracking changes made to a persistable object.
    /// </summary>
    /// <typeparam name="T">The type to track.</typeparam>
    public interface IChangeList<T>
    {
        /// <summary>
        /// The items to be inserted.
        /// </summary>
        IEnumerable<T> ItemsToInsert { get; }

        /// <summary>
        /// The items to be deleted.
        /// </summary>
        IEnumerable<T> ItemsToDelete { get; }

        /// <summary>
        /// Merges Change Lists
        /// </summary>
        /// <param name="cs">The Change List to Merge</param>
        /// <returns>The merged Change List</returns>
        IChangeList<T> MergeWith(IChangeList<T> cs);
    }
}
