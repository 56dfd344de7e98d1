/*
 * Hours plus optional start and end dates, written as Nullable<DateTime>, for a template line that
 * is financial and hourly.
 */
using System;
using VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIEmployeePaymentTemplateFinancialAndHourlyLine
    {
        decimal Hours { get; set; }
        Nullable<DateTime> StartDate { get; set; }
        Nullable<DateTime> EndDate { get; set; }
    }
}
