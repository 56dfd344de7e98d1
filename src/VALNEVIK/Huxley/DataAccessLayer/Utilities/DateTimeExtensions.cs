using System;

namespace VALNEVIK.Huxley.DataAccessLayer.Utilities
{
    /// <summary>
    /// Day bounds for date range queries: a day runs from its StartOfDay up to, not including,
    /// its StartOfNextDay. The Kind of the date is kept.
    /// </summary>
    public static class DateTimeExtensions
    {
        public static DateTime StartOfDay(this DateTime date)
        {
            return date.Date;
        }

        public static DateTime StartOfNextDay(this DateTime date)
        {
            return date.Date.AddDays(1);
        }
    }
}
