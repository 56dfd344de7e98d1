using System;

namespace VALNEVIK.Huxley.Utilities
{
    /// <summary>
    /// Dates as the services see them. The clock is a replaceable delegate so that a host (or a
    /// test) can run the business layer at a fixed time.
    /// </summary>
    public static class DateUtility
    {
        /// <summary>
        /// The current local time for the services; DateTime.Now unless replaced.
        /// </summary>
        public static Func<DateTime> NowForServices = () => DateTime.Now;

        /// <summary>
        /// The current date (midnight) of <see cref="NowForServices"/>.
        /// </summary>
        public static Func<DateTime> TodayForServices = () => NowForServices().Date;

        /// <summary>
        /// The first day of the financial year that ends with month <paramref name="lastFiscalMonth"/>
        /// of <paramref name="currentFiscalYear"/>: for 2024 ending in June, 1 July 2023; for 2024
        /// ending in December, 1 January 2024.
        /// </summary>
        public static DateTime GetStartOfFinancialYear(int currentFiscalYear, int lastFiscalMonth)
        {
            if (lastFiscalMonth < 1 || lastFiscalMonth > 12)
                throw new ArgumentOutOfRangeException(nameof(lastFiscalMonth), lastFiscalMonth, "A month is 1 to 12.");

            return new DateTime(currentFiscalYear, lastFiscalMonth, 1).AddMonths(1).AddYears(-1);
        }

        /// <summary>
        /// Midnight of the first day of the month of <paramref name="date"/>.
        /// </summary>
        public static DateTime GetFirstDayOfThisMonth(DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1, 0, 0, 0, date.Kind);
        }

        /// <summary>
        /// Midnight of the last day of the month of <paramref name="date"/>.
        /// </summary>
        public static DateTime GetLastDayOfThisMonth(DateTime date)
        {
            return new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month), 0, 0, 0, date.Kind);
        }
    }
}
