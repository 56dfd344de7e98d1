using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.DataAccessLayer.Data
{
    /// <summary>
    /// A table of the session: a query with the session's eager-load includes applied, and the
    /// inserts, deletes and attaches saved with the session's next submit.
    /// </summary>
    public interface IEFCoreDataSource<TEntity> : IOrderedQueryable<TEntity>, IEFCoreTable
    {
        bool ReadOnly { get; }

        void InsertOnSubmit(TEntity entity);

        void DeleteOnSubmit(TEntity entity);

        void DeleteAllOnSubmit(IEnumerable<TEntity> entities);

        /// <summary>
        /// Starts tracking the entity as it is; throws InvalidOperationException when another
        /// instance with the same key is tracked already.
        /// </summary>
        void Attach(TEntity entity);
    }
}
