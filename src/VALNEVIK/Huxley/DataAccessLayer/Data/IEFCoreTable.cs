using System.Collections;

namespace VALNEVIK.Huxley.DataAccessLayer.Data
{
    /// <summary>
    /// A table of the data context reached without its entity type: the changes to it are saved
    /// with the context's next submit.
    /// </summary>
    public interface IEFCoreTable
    {
        void InsertOnSubmit(object entity);

        void InsertAllOnSubmit(IEnumerable entities);

        void DeleteOnSubmit(object entity);

        void DeleteAllOnSubmit(IEnumerable entities);

        /// <summary>
        /// Starts tracking <paramref name="entity"/> as it is (unchanged when its key is set).
        /// </summary>
        void Attach(object entity);

        /// <summary>
        /// Starts tracking <paramref name="entity"/>; as modified when <paramref name="asModified"/>
        /// is set, otherwise as unchanged.
        /// </summary>
        void Attach(object entity, bool asModified);

        /// <summary>
        /// <see cref="Attach(object, bool)"/> for each of <paramref name="entities"/>.
        /// </summary>
        void AttachAll(IEnumerable entities, bool asModified);
    }
}
