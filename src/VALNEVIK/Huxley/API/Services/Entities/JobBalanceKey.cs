using System;

namespace VALNEVIK.Huxley.API.Services.Entities
{
    /// <summary>
    /// Identifies one job balance row: the balance of an account within a job. Two keys are equal when all their parts are equal.
    /// </summary>
    public sealed class JobBalanceKey : IEquatable<JobBalanceKey>
    {
        public JobBalanceKey(int jobId, int accountId)
        {
            JobId = jobId;
            AccountId = accountId;
        }

        public int JobId { get; }

        public int AccountId { get; }

        public bool Equals(JobBalanceKey other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return JobId == other.JobId && AccountId == other.AccountId;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as JobBalanceKey);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(JobId, AccountId);
        }

        public override string ToString()
        {
            return string.Format("Job {0}, account {1}", JobId, AccountId);
        }
    }
}
