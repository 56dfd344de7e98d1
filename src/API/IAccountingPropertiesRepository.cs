/*
 * Declares reading accounting properties from a data context and updating their convert date, last
 * fiscal month, current fiscal year and optional rollover date.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using System;

namespace VALNEVIK.Huxley.BusinessLayer.API
{
    public interface IAccountingPropertiesRepository
    {
        IAccountingProperties GetAccountingProperties(IDataContext dataContext);

        void UpdateAccountingProperties(IDataContext dataContext, DateTime convertDate, int lastFiscalMonth, int currentFiscalYear, DateTime? lastRolloverDate);
    }
}
