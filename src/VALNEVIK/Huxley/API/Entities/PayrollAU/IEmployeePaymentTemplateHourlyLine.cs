/*
 * Hours worked, with an optional start date and end date, for template lines.
 */
using System;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentTemplateHourlyLine
    {
        decimal Hours { get; set; }
        DateTime? StartDate { get; set; }
        DateTime? EndDate { get; set; }
    }
}
