using System;
using System.Data;
using Microsoft.EntityFrameworkCore;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.VersionIndependent.Utilities.SQL;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    public static class DataContextFactory
    {
        /// <summary>
        /// One configuration instance of each kind is shared by every context this factory creates,
        /// rather than built per call.
        /// </summary>
        private static readonly EagerLoadConfiguration CachedEagerEagerLoadConfiguration = new Core.EagerEagerLoadConfiguration();
        private static readonly EagerLoadConfiguration CachedEmptyEagerLoadConfiguration = new Core.EmptyEagerLoadConfiguration();
        private static readonly EagerLoadConfiguration CachedDefaultEagerLoadConfiguration = new Core.DefaultEagerLoadConfiguration();

        /// <summary>
        /// 	Gets the data context for connection.
        /// </summary>
        /// <param name="connection">IConnection object.</param>
        /// <param name="readOnly">Is the datacontext to be readonly.</param>
        /// <param name="cachingEnabled">if set to <c>true</c> caching will be enabled.</param>
        /// <returns>HuxleyDataContext</returns>
        public static HuxleyDataContext GetDataContext(IConnection connection, bool readOnly, bool cachingEnabled = true)
        {
            // Passing true selects the eager eager-load configuration for the context.
            return GetContext(connection, readOnly, cachingEnabled, true);
        }

        /// <summary>
        /// 	Gets the summary data context for connection.
        /// </summary>
        /// <param name="connection">IConnection object.</param>
        /// <param name="readOnly">Is the datacontext to be readonly.</param>
        /// <param name="cachingEnabled">if set to <c>true</c> caching will be enabled.</param>
        /// <returns>HuxleyDataContext</returns>
        public static HuxleyDataContext GetSummaryDataContext(IConnection connection, bool readOnly, bool cachingEnabled = true)
        {
            // Passing false selects the default eager-load configuration instead, giving a lighter
            // context for summary reads.
            return GetContext(connection, readOnly, cachingEnabled, false);
        }

        private static HuxleyDataContext GetContext(IConnection connection, bool readOnly, bool cachingEnabled, bool loadOptions)
        {
            var sapiConnection = connection as ISAPIConnection;
            // Only ISAPIConnection can supply the cached database connection and retry settings,
            // so any other IConnection, or null, is rejected.
            if (sapiConnection == null)
            {
                throw new ArgumentException("Connection not valid", "connection");
            }

            IDbConnection dbConnection;
            // The flag records whether the connection came from the cache and is handed on to the
            // context.
            bool wasCached = sapiConnection.GetCachedConnection(out dbConnection);

            // Non-Azure connections always use 3 retries at 10000 between attempts; Azure
            // connections take both values from the connection.
            var maxRetry = 3;
            var retryInterval = 10000;
            if (sapiConnection.IsSqlAzureConnection)
            {
                maxRetry = sapiConnection.DatabaseOpenRetryCount;
                retryInterval = sapiConnection.DatabaseOpenRetryInterval;
            }

            var retryDbAction = new RetryDbAction(maxRetry, retryInterval);
            var eagerLoadConfig = loadOptions ? Core.DataContextFactory.CachedEagerEagerLoadConfiguration : Core.DataContextFactory.CachedDefaultEagerLoadConfiguration;
            var options = new DbContextOptionsBuilder().GetOptions((System.Data.Common.DbConnection)dbConnection);
            // The IDbConnection is cast to DbConnection, so a connection that does not derive from
            // DbConnection fails here with InvalidCastException.
            var sdkDataContext = new HuxleyDataContext(sapiConnection, (System.Data.Common.DbConnection)dbConnection, wasCached, options, retryDbAction, eagerLoadConfig);
            // Dapper's untyped rows read the columns as this model types them.
            SqliteColumnTypes.Register(sdkDataContext.Model);
                
            // Read-only and caching are applied after construction, so the context is not returned
            // until both are set.
            sdkDataContext.SetReadOnly(readOnly);
            sdkDataContext.CachingEnabled = cachingEnabled;

            return sdkDataContext;
        }
    }
}
