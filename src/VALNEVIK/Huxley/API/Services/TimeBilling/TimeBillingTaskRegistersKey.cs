/*
 * Value key pairing a year with a time billing task id. It works in hashed collections because
 * Equals and GetHashCode both use exactly those two fields.
 */
using System;

namespace VALNEVIK.Huxley.API.Services.TimeBilling
{
    /// <summary>
    /// Identifies the registers of one time billing task for one year.
    /// </summary>
    [Serializable]
    public sealed class TimeBillingTaskRegistersKey : IEquatable<TimeBillingTaskRegistersKey>
    {
        public TimeBillingTaskRegistersKey(int year, int timeBillingTaskId)
        {
            Year = year;
            TimeBillingTaskId = timeBillingTaskId;
        }

        public int Year { get; }

        public int TimeBillingTaskId { get; }

        public bool Equals(TimeBillingTaskRegistersKey other)
        {
            // Null never matches; otherwise both the year and the task id must be equal.
            return other != null && other.Year == Year && other.TimeBillingTaskId == TimeBillingTaskId;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TimeBillingTaskRegistersKey);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Year, TimeBillingTaskId);
        }

        public override string ToString()
        {
            // Renders the year, a slash, then the task id, with the year first.
            return string.Format("{0}/{1}", Year, TimeBillingTaskId);
        }
    }
}
