namespace VALNEVIK.Huxley.DataAccessLayer.Utilities
{
    /// <summary>
    /// A company file on this computer (SQL Server Compact, here SQLite) opened in this process.
    /// </summary>
    public class SqlCeConnection : ConnectionBase
    {
        public SqlCeConnection(string databasePath)
            : base(databasePath)
        {
        }

        public override bool IsForInProcOrNetworkMode
        {
            get { return true; }
        }
    }
}
