using Microsoft.Data.Sqlite;

namespace VALNEVIK.Huxley.DataAccessLayer.Utilities
{
    /// <summary>
    /// The SQLite connection of a company file. Its commands read table columns as the types the
    /// data model gives them (<see cref="SqliteColumnTypes"/>), as the SQL Server client did, so
    /// that untyped rows (Dapper's dynamic rows) hold an int for an int column, a bool for a bool
    /// column, and so on.
    /// </summary>
    public class CompanyFileSqliteConnection : SqliteConnection
    {
        public CompanyFileSqliteConnection(string connectionString)
            : base(connectionString)
        {
        }

        public override SqliteCommand CreateCommand()
        {
            return new CompanyFileSqliteCommand
            {
                Connection = this,
                CommandTimeout = DefaultTimeout,
                Transaction = Transaction
            };
        }
    }
}
