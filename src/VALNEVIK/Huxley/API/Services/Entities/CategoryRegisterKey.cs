using System;

namespace VALNEVIK.Huxley.API.Services.Entities
{
    /// <summary>
    /// Identifies one category register row: an account within a category in one month of one year. Two keys are equal when all their parts are equal.
    /// </summary>
    public sealed class CategoryRegisterKey : IEquatable<CategoryRegisterKey>
    {
        public CategoryRegisterKey(int categoryId, int accountId, int year, int month)
        {
            CategoryId = categoryId;
            AccountId = accountId;
            Year = year;
            Month = month;
        }

        public int CategoryId { get; }

        public int AccountId { get; }

        public int Year { get; }

        public int Month { get; }

        public bool Equals(CategoryRegisterKey other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return CategoryId == other.CategoryId && AccountId == other.AccountId && Year == other.Year && Month == other.Month;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as CategoryRegisterKey);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(CategoryId, AccountId, Year, Month);
        }

        public override string ToString()
        {
            return string.Format("Category {0}, account {1}, {2}-{3:00}", CategoryId, AccountId, Year, Month);
        }
    }
}
