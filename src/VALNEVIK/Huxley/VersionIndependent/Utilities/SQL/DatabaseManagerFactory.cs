using System;
using System.Data.Common;

namespace VALNEVIK.Huxley.VersionIndependent.Utilities.SQL
{
    /// <summary>
    /// Creates the database manager for a server connection string. SQLite stands in for the
    /// database server: the connection string names the database file.
    /// </summary>
    public static class DatabaseManagerFactory
    {
        /// <summary>
        /// Gives the script that creates a new company database's schema on the given (open)
        /// connection; set by the layer that holds the data model. Create fails while it is unset.
        /// </summary>
        public static Func<DbConnection, string> SchemaScriptProvider { get; set; }

        public static IDatabaseManager CreateDatabaseManager(string connectionString, IRetryDbAction retryDbAction, TimeSpan sqlTimeout)
        {
            if (string.IsNullOrEmpty(connectionString)) throw new ArgumentNullException("connectionString");

            return new SqlServerDatabaseManager(connectionString, retryDbAction, sqlTimeout);
        }
    }
}
