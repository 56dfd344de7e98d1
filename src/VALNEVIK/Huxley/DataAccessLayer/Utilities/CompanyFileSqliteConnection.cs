using System;
using Microsoft.Data.Sqlite;

namespace VALNEVIK.Huxley.DataAccessLayer.Utilities
{
    /// <summary>
    /// The SQLite connection of a company file. Its commands read table columns as the types the
    /// data model gives them (<see cref="SqliteColumnTypes"/>), as the SQL Server client did, so
    /// that untyped rows (Dapper's dynamic rows) hold an int for an int column, a bool for a bool
    /// column, and so on. It gives the given SQL texts SQL Server's DATEADD (year and month), whose
    /// dates are text in the form EF Core and the parameters store them.
    /// </summary>
    public class CompanyFileSqliteConnection : SqliteConnection
    {
        public CompanyFileSqliteConnection(string connectionString)
            : base(connectionString)
        {
            CreateFunction<string, int, DateTime?, DateTime?>("DATEADD", DateAdd, true);
        }

        private static DateTime? DateAdd(string datePart, int number, DateTime? date)
        {
            switch (datePart.ToLowerInvariant())
            {
                case "year": return date?.AddYears(number);
                case "month": return date?.AddMonths(number);
            }
            throw new NotSupportedException("DATEADD " + datePart);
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
