using System.Data;
using System.Data.Common;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.Core
{
    /// <summary>
    /// Connection to a company file as the data layer sees it: it hands out the cached database
    /// connection and opens it with the retry settings of the connection.
    /// </summary>
    public interface ISAPIConnection : IConnection
    {
        int DatabaseOpenRetryCount { get; }
        int DatabaseOpenRetryInterval { get; }
        bool GetCachedConnection(out IDbConnection connection);
        bool IsSqlAzureConnection { get; }
        void OpenDbConnection(DbConnection connection);
        void RemoveCachedConnection();
    }
}
