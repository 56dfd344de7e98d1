using System;
using System.Data;

namespace VALNEVIK.Huxley.VersionIndependent.Utilities.SQL
{
    /// <summary>
    /// Creates a company database and loads its first data.
    /// </summary>
    public interface IDatabaseManager : IDisposable
    {
        string ConnectionString { get; }

        bool DatabaseExists();

        /// <summary>
        /// Creates the database with its schema.
        /// </summary>
        void Create(Version productVersion, int featureSetMask);

        void ExecuteScriptString(string script);

        /// <summary>
        /// Inserts each row of the table into the database table of that name, column by column
        /// name.
        /// </summary>
        void InsertDataToTable(DataTable dataTable, string tableName);

        /// <summary>
        /// Inserts one record into the database table per row of the table; the callback fills
        /// the record by column ordinal from the row.
        /// </summary>
        void InsertDataToTable(DataTable dataTable, string tableName, Action<UpdatableRecord, DataRow> fillRecord);

        void InsertFKConstraints();

        void DisableFKConstraints();

        void EnableFKConstraints();

        void CloseAllConnections();

        void ChangeDatabaseLocation(string databaseFilePath);
    }
}
