using System;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace VALNEVIK.Huxley.DataUpgrader
{
    /// <summary>
    /// Checks a company file's schema version (DbVersionInfo.SchemaMajorVersion) against the
    /// version the program needs. No upgrade steps between schema versions are shipped, so a file
    /// of another major version is refused rather than changed.
    /// </summary>
    public class Upgrader : IUpgrader
    {
        private readonly string _connectionString;
        private readonly DbProvider _provider;

        public Upgrader(string connectionString, DbProvider provider)
        {
            if (connectionString == null) throw new ArgumentNullException("connectionString");
            _connectionString = connectionString;
            _provider = provider;
        }

        public void Upgrade(int targetMajorVersion)
        {
            if (_provider != DbProvider.Compact)
            {
                throw new NotSupportedException("Only company files on disk can be upgraded here; there is no SQL Server.");
            }

            var storedMajorVersion = ReadSchemaMajorVersion();
            // A file without a version row records no version to check.
            if (storedMajorVersion == null || storedMajorVersion.Value == targetMajorVersion)
            {
                return;
            }

            throw new InvalidOperationException(string.Format(
                "The company file has schema version {0}; version {1} is needed and no upgrade from {0} is available.",
                storedMajorVersion.Value, targetMajorVersion));
        }

        private int? ReadSchemaMajorVersion()
        {
            // The connection string is written for the file database it stands in for; only its
            // Data Source is used.
            var given = new DbConnectionStringBuilder { ConnectionString = _connectionString };
            object dataSource;
            if (!given.TryGetValue("Data Source", out dataSource))
            {
                throw new ArgumentException("The connection string names no Data Source.");
            }

            var builder = new SqliteConnectionStringBuilder { DataSource = dataSource.ToString(), Mode = SqliteOpenMode.ReadOnly };
            using (var connection = new SqliteConnection(builder.ConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = 'DbVersionInfo'";
                    if (Convert.ToInt32(command.ExecuteScalar()) == 0)
                    {
                        return null;
                    }

                    command.CommandText = "SELECT MAX(SchemaMajorVersion) FROM DbVersionInfo";
                    var value = command.ExecuteScalar();
                    return value == null || value is DBNull ? null : Convert.ToInt32(value);
                }
            }
        }
    }
}
