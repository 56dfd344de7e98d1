/*
 * A business object holding an employee's payroll setup: a required EmployeeId, an optional
 * CategoryId, enum-typed status, basis, frequency and delivery settings, a memo and weekly hours.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IEmployeePayrollDetails : IBusinessObject
    {
        int EmployeeId { get; set; }
        /// <summary>
        /// Unlike EmployeeId, this is nullable, so a record can carry no category.
        /// </summary>
        int? CategoryId { get; set; }
        EmploymentStatus Status { get; set; }
        string Memo { get; set; }
        EmployeePayBasis PayBasis { get; set; }
        EmploymentCategory EmploymentCategory { get; set; }
        EmploymentType EmploymentBasis { get; set; }
        FrequencyOfPay PayFrequency { get; set; }
        Gender EmployeeGender { get; set; }
        /// <summary>
        /// This is the only nullable enum among these settings, so it alone can hold no value.
        /// </summary>
        IncomeStreamOptions? IncomeStream { get; set; }
        PaySlipDeliveryOptions PaySlipDelivery { get; set; }
        StpEmploymentBasis StpEmploymentBasis { get; set; }
        decimal WeeklyPayPeriodHours { get; set; }
    }
}
