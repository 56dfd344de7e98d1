using System;
using System.Data.Common;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.DataAccessLayer.Data
{
    /// <summary>
    /// A session's access to the tables of the company file: queries, bulk updates and
    /// statements built from SQL fragments.
    /// </summary>
    public interface IDataContext : IDisposable
    {
        DbConnection Connection { get; }

        bool ReadOnly { get; }

        /// <summary>
        /// The most values one statement's id list takes; callers split longer lists into blocks.
        /// </summary>
        int ParameterBlockSize { get; set; }

        IEFCoreDataSource<TEntity> GetTable<TEntity>(bool disableEagerLoadingConfiguration = false) where TEntity : class;

        IEFCoreTable GetTable(object o);

        IEFCoreTable GetTable(Type type);

        /// <summary>
        /// Sets the assigned columns (<see cref="ColumnAssignment{TObject,TValue}"/>) on every row of
        /// TTable's table that is a TObject and matches the filter; returns the number of rows.
        /// </summary>
        int UpdateSet<TTable, TObject>(Expression<Func<TObject, bool>> filter, params object[] assignments);

        /// <summary>
        /// As the other overload; the rows are further limited to (or, with IncludeItems false,
        /// kept out of) the values of the item set.
        /// </summary>
        int UpdateSet<TTable, TObject, TValue>(Expression<Func<TObject, bool>> filter = null,
            BulkOperations.ItemSetSpecifier<TObject, TValue> items = null, params object[] assignments);

        /// <summary>
        /// Runs UPDATE on TResult's table with the given "Column = @Param" operations and WHERE
        /// filter; the values object supplies the parameters.
        /// </summary>
        void ExecuteUpdate<TResult>(string[] setOperations, string filter, dynamic values);

        /// <summary>
        /// Runs INSERT INTO TResult's table with the given columns and the rest of the statement
        /// (VALUES or SELECT); the values object supplies the parameters.
        /// </summary>
        void ExecuteInsert<TResult>(string[] insertFields, string insertOperation, dynamic values);
    }
}
