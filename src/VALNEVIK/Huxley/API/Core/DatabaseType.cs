namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// The kind of database a connection is to; the SQL texts are picked by it.
    /// </summary>
    public enum DatabaseType
    {
        /// <summary>
        /// Not known from the connection; the SQL texts' default type is used.
        /// </summary>
        Unknown,
        SQLServer,
        SQLServerCompact,
        SQLite,
    }
}
