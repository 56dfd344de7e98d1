using System;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Identifies one item register row: an item in one month of one year. Two keys are equal
    /// when all three parts are equal.
    /// </summary>
    public sealed class ItemRegisterKey : IEquatable<ItemRegisterKey>
    {
        public ItemRegisterKey(int itemId, int year, int month)
        {
            ItemId = itemId;
            Year = year;
            Month = month;
        }

        public int ItemId { get; }

        public int Year { get; }

        public int Month { get; }

        public bool Equals(ItemRegisterKey other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return ItemId == other.ItemId && Year == other.Year && Month == other.Month;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ItemRegisterKey);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(ItemId, Year, Month);
        }

        public override string ToString()
        {
            return string.Format("Item {0}, {1}-{2:00}", ItemId, Year, Month);
        }
    }
}
