using VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.VersionIndependent.Utilities.SQL
{
    /// <summary>
    /// A retry action for database work: retries on transient database errors only.
    /// </summary>
    public interface IRetryDbAction : IRetryAction
    {
        int MaxRetryCount { get; }

        int RetryIntervalMilliseconds { get; }
    }
}
