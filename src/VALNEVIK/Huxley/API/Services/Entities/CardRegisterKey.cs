/*
 * Immutable key for one card's monthly register; Equals and GetHashCode both use CardId, Year and
 * Month, so separately built keys with equal parts match as dictionary or set keys.
 */
using System;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.API.Services.Entities
{
    /// <summary>
    /// Identifies one card's register for one month of one year; equal when all three parts are.
    /// </summary>
    [Serializable]
    public sealed class CardRegisterKey : IEquatable<CardRegisterKey>
    {
        public CardRegisterKey(int cardId, int year, MonthsOfYear month)
        {
            CardId = cardId;
            Year = year;
            Month = month;
        }

        public int CardId { get; }

        public int Year { get; }

        public MonthsOfYear Month { get; }

        public bool Equals(CardRegisterKey other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            return CardId == other.CardId && Year == other.Year && Month == other.Month;
        }

        public override bool Equals(object obj)
        {
            // An object of another type, or null, becomes null through as and compares unequal.
            return Equals(obj as CardRegisterKey);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(CardId, Year, Month);
        }

        public override string ToString()
        {
            // Month prints as its int value padded to two digits, e.g. CardId 7, Year 1 and a
            // Month of value 3 give "Card 7, 1-03".
            return $"Card {CardId}, {Year}-{(int)Month:00}";
        }
    }
}
