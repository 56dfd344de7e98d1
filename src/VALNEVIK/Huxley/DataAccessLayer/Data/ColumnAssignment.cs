using System;
using System.Data.Common;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Query;

namespace VALNEVIK.Huxley.DataAccessLayer.Data
{
    /// <summary>
    /// One "column = value" of a bulk update (<see cref="IDataContext.UpdateSet{TTable,TObject}"/>):
    /// the column is named by a property of TObject, the value is sent as a parameter.
    /// </summary>
    public class ColumnAssignment<TObject, TValue>
    {
        public ColumnAssignment(Expression<Func<TObject, TValue>> column, TValue value, DbConnection connection)
        {
            if (column == null) throw new ArgumentNullException("column");

            Column = column;
            Value = value;
            Connection = connection;
        }

        public Expression<Func<TObject, TValue>> Column { get; private set; }

        public TValue Value { get; private set; }

        /// <summary>
        /// The connection of the session the update runs in.
        /// </summary>
        public DbConnection Connection { get; private set; }

        internal void Apply(UpdateSettersBuilder<TObject> setters)
        {
            setters.SetProperty(Column, Value);
        }
    }
}
