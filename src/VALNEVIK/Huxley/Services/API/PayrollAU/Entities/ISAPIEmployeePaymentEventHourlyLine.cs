/*
 * Hours plus optional start and end dates for an hourly payment event line.
 */
using System;
using VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIEmployeePaymentEventHourlyLine
    {
        decimal Hours { get; set; }
        DateTime? StartDate { get; set; }
        DateTime? EndDate { get; set; }
    }
}
