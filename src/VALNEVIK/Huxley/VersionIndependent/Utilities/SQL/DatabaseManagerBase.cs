using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace VALNEVIK.Huxley.VersionIndependent.Utilities.SQL
{
    /// <summary>
    /// A company database in one SQLite file. One connection is kept open from the first use until
    /// <see cref="CloseAllConnections"/>, so settings such as the foreign key switch hold across
    /// calls.
    /// </summary>
    public abstract class DatabaseManagerBase : IDatabaseManager
    {
        /// <summary>
        /// Matches a whole line holding only GO, in any case, optionally followed by a semicolon.
        /// Multiline makes ^ and $ match at each line, so GO inside a statement or beside other
        /// text does not split the script.
        /// </summary>
        private static readonly Regex GoSeparator = new Regex(@"^\s*GO\s*;?\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);

        private readonly IRetryDbAction _retryDbAction;
        /// <summary>
        /// Whole seconds, rounded up by the constructor; 0 leaves each command's own default
        /// timeout in place (see CreateCommand).
        /// </summary>
        private readonly int _commandTimeoutSeconds;
        private string _databaseFilePath;
        /// <summary>
        /// The single cached connection; null until GetOpenConnection first runs and again after
        /// CloseAllConnections.
        /// </summary>
        private SqliteConnection _connection;

        protected DatabaseManagerBase(string databaseFilePath, IRetryDbAction retryDbAction, TimeSpan commandTimeout)
        {
            if (string.IsNullOrEmpty(databaseFilePath)) throw new ArgumentNullException("databaseFilePath");

            _databaseFilePath = databaseFilePath;
            _retryDbAction = retryDbAction;
            // Ceiling keeps a sub-second timeout from becoming 0: 1.2 s gives 2 and 0.5 s gives 1,
            // while a zero TimeSpan gives 0 and no timeout is set on commands.
            _commandTimeoutSeconds = (int)Math.Ceiling(commandTimeout.TotalSeconds);
        }

        public string DatabaseFilePath
        {
            get { return _databaseFilePath; }
        }

        public string ConnectionString
        {
            get
            {
                // With pooling off, closing the connection closes the underlying handle instead of
                // keeping it in a pool; ReadWriteCreate lets opening the connection create a
                // missing file.
                return new SqliteConnectionStringBuilder
                {
                    DataSource = _databaseFilePath,
                    Mode = SqliteOpenMode.ReadWriteCreate,
                    Pooling = false
                }.ToString();
            }
        }

        /// <summary>
        /// Assigned only by Create on this instance, so it is null on a manager that works on a
        /// file it did not create.
        /// </summary>
        public Version ProductVersion { get; private set; }

        public int FeatureSetMask { get; private set; }

        public virtual bool DatabaseExists()
        {
            return File.Exists(_databaseFilePath);
        }

        /// <summary>
        /// Creates the database file, runs the schema script on it
        /// (<see cref="DatabaseManagerFactory.SchemaScriptProvider"/>) and records the version it is
        /// made for in DbVersionInfo. An existing file is not overwritten.
        /// </summary>
        public virtual void Create(Version productVersion, int featureSetMask)
        {
            if (productVersion == null) throw new ArgumentNullException("productVersion");
            // Checked before any connection is opened, because the ReadWriteCreate connection
            // would otherwise open the existing file and run the schema script on it.
            if (DatabaseExists())
                throw new IOException($"The database file '{_databaseFilePath}' already exists.");
            var schemaScriptProvider = DatabaseManagerFactory.SchemaScriptProvider;
            if (schemaScriptProvider == null)
                throw new InvalidOperationException("No schema script provider is set (DatabaseManagerFactory.SchemaScriptProvider).");

            // GetFullPath makes a bare file name yield the working directory, so a relative name
            // still gets a directory; CreateDirectory does nothing when it already exists.
            var directory = Path.GetDirectoryName(Path.GetFullPath(_databaseFilePath));
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);

            // These are assigned before any SQL runs, so they hold the requested values whatever
            // the transaction's outcome.
            ProductVersion = productVersion;
            FeatureSetMask = featureSetMask;

            var connection = GetOpenConnection();
            using (var transaction = connection.BeginTransaction())
            {
                // The provider receives the open connection and returns the schema SQL, which runs
                // as a single command text inside the transaction; a null or blank script does
                // nothing (see ExecuteNonQuery).
                ExecuteNonQuery(schemaScriptProvider(connection), transaction);
                using (var command = CreateCommand("INSERT INTO \"DbVersionInfo\" (\"SchemaMajorVersion\", \"SchemaMinorVersion\", \"DateCreated\", \"ProductVersion\", \"FeatureSetMask\") VALUES (@major, @minor, @created, @productVersion, @featureSetMask);", transaction))
                {
                    command.Parameters.AddWithValue("@major", productVersion.Major);
                    command.Parameters.AddWithValue("@minor", productVersion.Minor);
                    command.Parameters.AddWithValue("@created", DateTime.Now);
                    command.Parameters.AddWithValue("@productVersion", productVersion.ToString());
                    command.Parameters.AddWithValue("@featureSetMask", featureSetMask);
                    command.ExecuteNonQuery();
                }
                // Nothing is kept until Commit; an exception before it disposes the transaction
                // uncommitted, rolling back both the schema and the version row.
                transaction.Commit();
            }
        }

        /// <summary>
        /// Runs the script; batches separated by a line holding only GO run one after another, all
        /// in one transaction. Values in the script are given as literals or not at all.
        /// </summary>
        public virtual void ExecuteScriptString(string script)
        {
            // A null, empty or whitespace script returns before any connection is opened.
            if (string.IsNullOrWhiteSpace(script))
                return;

            var connection = GetOpenConnection();
            using (var transaction = connection.BeginTransaction())
            {
                // Split removes the GO lines, and blank pieces, such as the one after a trailing
                // GO, are skipped; a script "A", GO, "B", GO runs A and then B.
                foreach (var batch in GoSeparator.Split(script).Where(b => !string.IsNullOrWhiteSpace(b)))
                {
                    ExecuteNonQuery(batch, transaction);
                }
                transaction.Commit();
            }
        }

        public virtual void InsertDataToTable(DataTable dataTable, string tableName)
        {
            if (dataTable == null) throw new ArgumentNullException("dataTable");

            // Column names are read once here rather than once per row. Each DataTable column is
            // then matched to a table column by name, ignoring case, and a column with no match is
            // left out.
            var tableColumns = GetColumnNames(tableName);
            InsertDataToTable(dataTable, tableName, (record, row) =>
            {
                foreach (DataColumn column in dataTable.Columns)
                {
                    var ordinal = tableColumns.FindIndex(c => string.Equals(c, column.ColumnName, StringComparison.OrdinalIgnoreCase));
                    // Only matched columns are set, so table columns missing from the DataTable
                    // stay unset and InsertRecord leaves them to their SQL defaults.
                    if (ordinal >= 0)
                        record.SetValue(ordinal, row[column]);
                }
            });
        }

        /// <summary>
        /// Each row gets a fresh UpdatableRecord over the table's columns, and the caller's
        /// fillRecord decides which fields to set. All rows share one transaction, so a failing row
        /// leaves none of them written.
        /// </summary>
        public virtual void InsertDataToTable(DataTable dataTable, string tableName, Action<UpdatableRecord, DataRow> fillRecord)
        {
            if (dataTable == null) throw new ArgumentNullException("dataTable");
            if (fillRecord == null) throw new ArgumentNullException("fillRecord");

            var columnNames = GetColumnNames(tableName);
            var connection = GetOpenConnection();
            using (var transaction = connection.BeginTransaction())
            {
                foreach (DataRow row in dataTable.Rows)
                {
                    var record = new UpdatableRecord(columnNames);
                    fillRecord(record, row);
                    InsertRecord(tableName, record, transaction);
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// SQLite keeps the foreign keys in the table definitions the schema creates, so they need
        /// no adding; they are switched on and the data is checked against them.
        /// </summary>
        public virtual void InsertFKConstraints()
        {
            // Foreign keys are switched on first so that later writes on this connection are
            // enforced. foreign_key_check then reports stored rows that break them, one result row
            // per violation giving the table, rowid and parent table.
            EnableFKConstraints();

            using (var command = CreateCommand("PRAGMA foreign_key_check;", null))
            using (var reader = command.ExecuteReader())
            {
                var violations = new List<string>();
                while (reader.Read())
                {
                    // The rowid column can be null for a WITHOUT ROWID table; GetValue returns
                    // DBNull for it rather than throwing.
                    violations.Add($"{reader.GetValue(0)} row {reader.GetValue(1)} -> {reader.GetValue(2)}");
                }
                // All violations are collected before throwing, so one exception lists them all;
                // foreign keys stay on when it is thrown.
                if (violations.Count > 0)
                    throw new InvalidOperationException("Foreign key violations: " + string.Join("; ", violations));
            }
        }

        public virtual void DisableFKConstraints()
        {
            ExecuteNonQuery("PRAGMA foreign_keys = OFF;", null);
        }

        public virtual void EnableFKConstraints()
        {
            ExecuteNonQuery("PRAGMA foreign_keys = ON;", null);
        }

        public virtual void CloseAllConnections()
        {
            if (_connection == null)
                return;

            // Clearing the field makes the next GetOpenConnection open a fresh connection, which
            // is how a location change takes effect.
            _connection.Close();
            _connection.Dispose();
            _connection = null;
        }

        public virtual void ChangeDatabaseLocation(string databaseFilePath)
        {
            if (string.IsNullOrEmpty(databaseFilePath)) throw new ArgumentNullException("databaseFilePath");

            // Closing first makes the next command open the new path; the old file is neither
            // moved nor deleted.
            CloseAllConnections();
            _databaseFilePath = databaseFilePath;
        }

        public void Dispose()
        {
            CloseAllConnections();
            GC.SuppressFinalize(this);
        }

        protected SqliteConnection GetOpenConnection()
        {
            if (_connection == null)
            {
                var connection = new SqliteConnection(ConnectionString);
                // Opening goes through the retry action when one is given. The field is set only
                // after Open succeeds, so a failed open leaves _connection null and the next call
                // tries again.
                if (_retryDbAction != null)
                    _retryDbAction.Execute(connection.Open);
                else
                    connection.Open();
                _connection = connection;
            }
            return _connection;
        }

        private List<string> GetColumnNames(string tableName)
        {
            if (string.IsNullOrEmpty(tableName)) throw new ArgumentNullException("tableName");

            var columns = new List<string>();
            using (var command = CreateCommand("SELECT name FROM pragma_table_info(@table) ORDER BY cid;", null))
            {
                command.Parameters.AddWithValue("@table", tableName);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        columns.Add(reader.GetString(0));
                    }
                }
            }
            // An unknown table gives no rows rather than an error, so an empty list is the only
            // sign that the table is missing.
            if (columns.Count == 0)
                throw new ArgumentException($"The database has no table '{tableName}'.", "tableName");
            return columns;
        }

        private void InsertRecord(string tableName, UpdatableRecord record, SqliteTransaction transaction)
        {
            var names = new StringBuilder();
            var parameters = new StringBuilder();
            using (var command = CreateCommand(null, transaction))
            {
                for (var ordinal = 0; ordinal < record.FieldCount; ordinal++)
                {
                    // Unset fields are left out of the column list, so the table supplies its
                    // defaults for them.
                    if (!record.IsSet(ordinal))
                        continue;

                    if (names.Length > 0)
                    {
                        names.Append(", ");
                        parameters.Append(", ");
                    }
                    names.Append(QuoteName(record.GetName(ordinal)));
                    // Parameter names use the ordinal, not the column name, so any column name
                    // still yields a valid parameter; with fields 0 and 2 set the values are (@p0,
                    // @p2).
                    parameters.Append("@p").Append(ordinal);
                    command.Parameters.AddWithValue("@p" + ordinal, record.GetValue(ordinal));
                }

                // With no field set, DEFAULT VALUES inserts a row made only of defaults, since an
                // empty column list "()" is not valid SQL.
                command.CommandText = names.Length == 0
                    ? $"INSERT INTO {QuoteName(tableName)} DEFAULT VALUES;"
                    : $"INSERT INTO {QuoteName(tableName)} ({names}) VALUES ({parameters});";
                command.ExecuteNonQuery();
            }
        }

        private void ExecuteNonQuery(string sql, SqliteTransaction transaction)
        {
            // Blank SQL is skipped, which also covers a schema provider that returns null or
            // whitespace.
            if (string.IsNullOrWhiteSpace(sql))
                return;

            using (var command = CreateCommand(sql, transaction))
            {
                command.ExecuteNonQuery();
            }
        }

        private SqliteCommand CreateCommand(string sql, SqliteTransaction transaction)
        {
            var command = GetOpenConnection().CreateCommand();
            command.CommandText = sql;
            command.Transaction = transaction;
            if (_commandTimeoutSeconds > 0)
                command.CommandTimeout = _commandTimeoutSeconds;
            return command;
        }

        private static string QuoteName(string name)
        {
            // Doubles any double quote inside the name and wraps it in double quotes: Order
            // becomes "Order" and a"b becomes "a""b".
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }
    }
}
