using System;

namespace VALNEVIK.Huxley.API.Services.Entities
{
    /// <summary>
    /// Identifies one account budget row: an account in one month of one year. Two keys are equal when all their parts are equal.
    /// </summary>
    public sealed class AccountBudgetKey : IEquatable<AccountBudgetKey>
    {
        public AccountBudgetKey(int accountId, int year, int month)
        {
            AccountId = accountId;
            Year = year;
            Month = month;
        }

        public int AccountId { get; }

        public int Year { get; }

        public int Month { get; }

        public bool Equals(AccountBudgetKey other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return AccountId == other.AccountId && Year == other.Year && Month == other.Month;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AccountBudgetKey);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(AccountId, Year, Month);
        }

        public override string ToString()
        {
            return string.Format("Account {0}, {1}-{2:00}", AccountId, Year, Month);
        }
    }
}
