using System;
using System.Data.Common;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace VALNEVIK.Huxley.VersionIndependent.Utilities.SQL
{
    /// <summary>
    /// Runs a database action and, while it fails with a transient database error (the file is
    /// busy or locked, a timeout), runs it again after a pause, up to the given number of tries.
    /// Any other error, or the last try's error, is thrown.
    /// </summary>
    public class RetryDbAction : IRetryDbAction
    {
        private const int SqliteBusy = 5;
        private const int SqliteLocked = 6;

        public RetryDbAction(int maxRetryCount, int retryIntervalMilliseconds)
        {
            if (retryIntervalMilliseconds < 0) throw new ArgumentOutOfRangeException("retryIntervalMilliseconds");

            // At least one try is always made.
            MaxRetryCount = Math.Max(1, maxRetryCount);
            RetryIntervalMilliseconds = retryIntervalMilliseconds;
        }

        public int MaxRetryCount { get; private set; }

        public int RetryIntervalMilliseconds { get; private set; }

        public void Execute(Action action)
        {
            if (action == null) throw new ArgumentNullException("action");

            Execute(() =>
            {
                action();
                return true;
            });
        }

        public T Execute<T>(Func<T> action)
        {
            if (action == null) throw new ArgumentNullException("action");

            for (var attempt = 1; ; attempt++)
            {
                try
                {
                    return action();
                }
                catch (Exception e) when (attempt < MaxRetryCount && IsTransient(e))
                {
                    Thread.Sleep(RetryIntervalMilliseconds);
                }
            }
        }

        /// <summary>
        /// The error or one of its inner errors is a database error the provider marks transient,
        /// or a timeout.
        /// </summary>
        public static bool IsTransient(Exception exception)
        {
            for (var e = exception; e != null; e = e.InnerException)
            {
                if (e is TimeoutException)
                    return true;
                // SQLite reports a file another connection holds as busy (5) or locked (6).
                if (e is SqliteException sqliteException
                    && (sqliteException.SqliteErrorCode == SqliteBusy || sqliteException.SqliteErrorCode == SqliteLocked))
                    return true;
                if (e is DbException dbException && dbException.IsTransient)
                    return true;
            }
            return false;
        }
    }
}
