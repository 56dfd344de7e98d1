using System;

namespace VALNEVIK.Huxley.VersionIndependent.Utilities.SQL
{
    /// <summary>
    /// A company database attached to SQL Server Express LocalDB, here the SQLite file named by
    /// the connection string's AttachDBFilename.
    /// </summary>
    public class SqlExpressLocalDbDatabaseManager : SqlServerDatabaseManager
    {
        public SqlExpressLocalDbDatabaseManager(string connectionString, IRetryDbAction retryDbAction, TimeSpan sqlTimeout)
            : base(connectionString, retryDbAction, sqlTimeout)
        {
        }
    }
}
