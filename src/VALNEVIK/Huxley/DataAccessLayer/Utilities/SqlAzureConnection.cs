namespace VALNEVIK.Huxley.DataAccessLayer.Utilities
{
    /// <summary>
    /// An online company file on the database server (SQL Azure, here a SQLite file); opening it
    /// is retried as often and as far apart as given.
    /// </summary>
    public class SqlAzureConnection : ConnectionBase
    {
        public SqlAzureConnection(string databasePath, int databaseOpenRetryCount, int databaseOpenRetryInterval)
            : base(databasePath)
        {
            DatabaseOpenRetryCount = databaseOpenRetryCount;
            DatabaseOpenRetryInterval = databaseOpenRetryInterval;
        }

        public override bool IsSqlAzureConnection
        {
            get { return true; }
        }

        public override bool IsForInProcOrNetworkMode
        {
            get { return false; }
        }
    }
}
