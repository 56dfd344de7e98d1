using System;
using System.Data;
using System.Data.Common;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Microsoft.Data.Sqlite;
using VALNEVIK.Huxley.Services.API.Core;
using VALNEVIK.Huxley.VersionIndependent.Utilities.SQL;

namespace VALNEVIK.Huxley.DataAccessLayer.Utilities
{
    /// <summary>
    /// A connection to a company file, which is one SQLite database file (standing in for the SQL
    /// Server and SQL Server Compact databases). Each thread gets one database connection that the
    /// contexts it opens share: the first context creates and owns it, later ones reuse it.
    /// </summary>
    public abstract class ConnectionBase : ISAPIConnection
    {
        private const int DefaultDatabaseOpenRetryCount = 3;
        private const int DefaultDatabaseOpenRetryIntervalMilliseconds = 10000;

        private readonly ThreadLocal<DbConnection> _cachedConnection = new ThreadLocal<DbConnection>();

        protected ConnectionBase(string databasePath)
        {
            if (string.IsNullOrEmpty(databasePath)) throw new ArgumentNullException("databasePath");

            DatabasePath = databasePath;
            DatabaseOpenRetryCount = DefaultDatabaseOpenRetryCount;
            DatabaseOpenRetryInterval = DefaultDatabaseOpenRetryIntervalMilliseconds;
        }

        /// <summary>
        /// The path of the company file.
        /// </summary>
        public string DatabasePath { get; private set; }

        public string ConnectionString
        {
            get
            {
                return new SqliteConnectionStringBuilder
                {
                    DataSource = DatabasePath,
                    Mode = SqliteOpenMode.ReadWrite
                }.ToString();
            }
        }

        /// <summary>
        /// The folder that holds the company file.
        /// </summary>
        public string LibraryPath
        {
            get { return System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(DatabasePath)); }
        }

        /// <summary>
        /// True for a file opened in this process or through network mode, false for an online
        /// (server or cloud) file.
        /// </summary>
        public abstract bool IsForInProcOrNetworkMode { get; }

        public virtual bool IsSqlAzureConnection
        {
            get { return false; }
        }

        public int DatabaseOpenRetryCount { get; protected set; }

        public int DatabaseOpenRetryInterval { get; protected set; }

        /// <summary>
        /// Gives this thread's database connection. Returns true when this call created it (the
        /// caller then owns it: it closes it and calls <see cref="RemoveCachedConnection"/> when
        /// done), false when an open one is shared.
        /// </summary>
        public bool GetCachedConnection(out IDbConnection connection)
        {
            var cached = _cachedConnection.Value;
            if (cached != null && cached.State != ConnectionState.Closed)
            {
                connection = cached;
                return false;
            }

            cached = new CompanyFileSqliteConnection(ConnectionString);
            _cachedConnection.Value = cached;
            connection = cached;
            return true;
        }

        public void RemoveCachedConnection()
        {
            _cachedConnection.Value = null;
        }

        /// <summary>
        /// Opens the connection if it is closed; a busy or locked file is retried.
        /// </summary>
        public void OpenDbConnection(DbConnection connection)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            if (connection.State != ConnectionState.Closed)
                return;

            new RetryDbAction(DatabaseOpenRetryCount, DatabaseOpenRetryInterval).Execute(connection.Open);
        }

        /// <summary>
        /// The id of the company file: the same for every connection to the same file path.
        /// </summary>
        public Guid GetCompanyFileId()
        {
            var fullPath = System.IO.Path.GetFullPath(DatabasePath);
            using (var md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(fullPath.ToUpperInvariant())));
            }
        }

        public override string ToString()
        {
            return $"{GetType().Name} ({DatabasePath})";
        }
    }
}
