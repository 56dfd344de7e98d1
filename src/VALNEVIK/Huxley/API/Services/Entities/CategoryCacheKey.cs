/*
 * Immutable key that wraps a single category id; two instances built from the same id are equal
 * and hash alike, the hash being the id's own hash code.
 */
using System;

namespace VALNEVIK.Huxley.API.Services.Entities
{
    /// <summary>
    /// Identifies the cached totals of one category.
    /// </summary>
    public sealed class CategoryCacheKey : IEquatable<CategoryCacheKey>
    {
        public CategoryCacheKey(int categoryId)
        {
            CategoryId = categoryId;
        }

        public int CategoryId { get; }

        public bool Equals(CategoryCacheKey other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return CategoryId == other.CategoryId;
        }

        public override bool Equals(object obj)
        {
            // An object of any other type, or null, becomes null through as and compares unequal.
            return Equals(obj as CategoryCacheKey);
        }

        public override int GetHashCode()
        {
            return CategoryId.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("Category {0}", CategoryId);
        }
    }
}
