using System;

namespace VALNEVIK.Huxley.Utilities
{
    public static class PayrollUtility
    {
        /// <summary>
        /// The superannuation guarantee rate in percent that the ATO sets for the financial year
        /// (1 July to 30 June) holding <paramref name="date"/>; 9 for years before 2013-14.
        /// </summary>
        public static decimal GetAtoDefaultSuperannuationRateFromDate(DateTime date)
        {
            var financialYearEnding = date.Month >= 7 ? date.Year + 1 : date.Year;

            if (financialYearEnding <= 2013) return 9m;
            if (financialYearEnding == 2014) return 9.25m;
            if (financialYearEnding <= 2021) return 9.5m;
            if (financialYearEnding == 2022) return 10m;
            if (financialYearEnding == 2023) return 10.5m;
            if (financialYearEnding == 2024) return 11m;
            if (financialYearEnding == 2025) return 11.5m;
            return 12m;
        }
    }
}
