namespace VALNEVIK.Huxley.BusinessLayer.API.Core
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines persistence members used by the BusinessServices to maintain
    /// data in entities, value objects and line objects.
    /// </summary>
    public interface IPersistable
    {
        /// <summary>
        /// Marks this object, and anything it owns, to be inserted on the next save.
        /// </summary>
        void PrepareForInsert();

        /// <summary>
        /// Marks this object, and anything it owns, to be updated on the next save.
        /// </summary>
        void PrepareForUpdate();

        /// <summary>
        /// Marks this object, and anything it owns, to be removed on the next save.
        /// </summary>
        void PrepareForDelete();

        /// <summary>
        /// Used to get all the items that were set
        /// with the PrepareForInsert method and should
        /// be PERSISTED upon saving.
        /// </summary>
        IChangeList<IPersistable> GetChangeListForInsert();

        /// <summary>
        /// Used to get all the items that were set
        /// with the PrepareForUpdate method and should
        /// be PERSISTED upon saving.
        /// </summary>
        IChangeList<IPersistable> GetChangeListForUpdate();

        /// <summary>
        /// Used to get all the items that were set
        /// with the PrepareForDelete method and should
        /// be REMOVED upon saving.
        /// </summary>
        IChangeList<IPersistable> GetChangeListForDelete();

        /// <summary>
        /// Gets the objects to attach to the save context, not to insert or delete.
        /// </summary>
        IEnumerable<IPersistable> GetListForAttach();
    }
}
