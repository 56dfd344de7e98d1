using System;

namespace VALNEVIK.Huxley.VersionIndependent.Utilities.SQL
{
    /// <summary>
    /// A company database in a local file (SQL Server Compact, here SQLite) at the given path.
    /// </summary>
    public class SqlCeDatabaseManager : DatabaseManagerBase
    {
        public SqlCeDatabaseManager(string databaseFilePath)
            : base(databaseFilePath, null, TimeSpan.Zero)
        {
        }
    }
}
