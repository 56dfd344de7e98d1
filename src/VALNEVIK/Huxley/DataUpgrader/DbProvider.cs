namespace VALNEVIK.Huxley.DataUpgrader
{
    /// <summary>
    /// The kind of database a company file is kept in.
    /// </summary>
    public enum DbProvider
    {
        /// <summary>A company file on disk (SQL Server Compact; SQLite stands in for it here).</summary>
        Compact,

        /// <summary>A SQL Server database.</summary>
        MsSql
    }
}
