using System.Data;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace VALNEVIK.Huxley.DataAccessLayer.Utilities
{
    /// <summary>
    /// A command of a <see cref="CompanyFileSqliteConnection"/>: the reader it gives through
    /// <see cref="DbCommand"/> (the way Dapper and EF Core call it) is a
    /// <see cref="ModelTypedDataReader"/>.
    /// </summary>
    public class CompanyFileSqliteCommand : SqliteCommand
    {
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return new ModelTypedDataReader(ExecuteReader(behavior));
        }
    }
}
