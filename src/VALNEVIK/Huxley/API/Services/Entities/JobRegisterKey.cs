using System;

namespace VALNEVIK.Huxley.API.Services.Entities
{
    /// <summary>
    /// Identifies one job register row: an account within a job in one month of one year. Two keys are equal when all their parts are equal.
    /// </summary>
    public sealed class JobRegisterKey : IEquatable<JobRegisterKey>
    {
        public JobRegisterKey(int jobId, int accountId, int year, int month)
        {
            JobId = jobId;
            AccountId = accountId;
            Year = year;
            Month = month;
        }

        public int JobId { get; }

        public int AccountId { get; }

        public int Year { get; }

        public int Month { get; }

        public bool Equals(JobRegisterKey other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return JobId == other.JobId && AccountId == other.AccountId && Year == other.Year && Month == other.Month;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as JobRegisterKey);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(JobId, AccountId, Year, Month);
        }

        public override string ToString()
        {
            return string.Format("Job {0}, account {1}, {2}-{3:00}", JobId, AccountId, Year, Month);
        }
    }
}
