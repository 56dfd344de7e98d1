/*
 * Hourly wages line of a payment event, exposed as a business object with its account, wages
 * category, hours, optional dates, notes and job allocations.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIEmployeePaymentEventHourlyWagesLine : IBusinessObject, IEmployeePaymentEventHourlyWagesLine
    {
        int AccountId { get; set; }
        DateTime? EndDate { get; set; }
        /// <summary>
        /// Nullable, unlike the wages category id, so a line can have no entitlement category.
        /// </summary>
        int? EntitlementPayrollCategoryId { get; set; }
        int HourlyWagesPayrollCategoryId { get; set; }
        decimal Hours { get; set; }
        IList<IEmployeePaymentEventFinancialLineJobAllocation> JobAllocationList { get; }
        string Notes { get; set; }
        DateTime? StartDate { get; set; }
    }
}
