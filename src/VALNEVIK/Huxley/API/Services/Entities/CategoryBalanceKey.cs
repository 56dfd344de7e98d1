using System;

namespace VALNEVIK.Huxley.API.Services.Entities
{
    /// <summary>
    /// Identifies one category balance row: the balance of an account within a category. Two keys are equal when all their parts are equal.
    /// </summary>
    public sealed class CategoryBalanceKey : IEquatable<CategoryBalanceKey>
    {
        public CategoryBalanceKey(int categoryId, int accountId)
        {
            CategoryId = categoryId;
            AccountId = accountId;
        }

        public int CategoryId { get; }

        public int AccountId { get; }

        public bool Equals(CategoryBalanceKey other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return CategoryId == other.CategoryId && AccountId == other.AccountId;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as CategoryBalanceKey);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(CategoryId, AccountId);
        }

        public override string ToString()
        {
            return string.Format("Category {0}, account {1}", CategoryId, AccountId);
        }
    }
}
