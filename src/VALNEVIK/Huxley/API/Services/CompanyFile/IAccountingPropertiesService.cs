using System;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Services.CompanyFile
{
    /// <summary>
    /// The accounting properties (financial year, periods, conversion date) of a company file.
    /// </summary>
    public interface IAccountingPropertiesService
    {
        IAccountingProperties GetAccountingProperties();

        /// <summary>
        /// Sets every accounting property at once; a null lastRolloverDate stores the convert date.
        /// </summary>
        void UpdateAccountingProperties(DateTime convertDate, int lastFiscalMonth, int currentFiscalYear, DateTime? lastRolloverDate);
    }
}
