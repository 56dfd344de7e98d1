using System;
using System.Data.Common;

namespace VALNEVIK.Huxley.VersionIndependent.Utilities.SQL
{
    /// <summary>
    /// A company database on the database server, here a SQLite file named by the connection
    /// string ("Data Source" or "AttachDBFilename"); opening it is retried and each command gets
    /// the given timeout.
    /// </summary>
    public class SqlServerDatabaseManager : DatabaseManagerBase
    {
        public SqlServerDatabaseManager(string connectionString, IRetryDbAction retryDbAction, TimeSpan sqlTimeout)
            : base(GetDatabaseFilePath(connectionString), retryDbAction, sqlTimeout)
        {
        }

        private static string GetDatabaseFilePath(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString)) throw new ArgumentNullException("connectionString");

            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            foreach (var key in new[] { "AttachDBFilename", "Data Source", "DataSource", "Filename" })
            {
                if (builder.TryGetValue(key, out var value) && !string.IsNullOrWhiteSpace(value as string))
                    return (string)value;
            }
            throw new ArgumentException("The connection string names no database file.", "connectionString");
        }
    }
}
