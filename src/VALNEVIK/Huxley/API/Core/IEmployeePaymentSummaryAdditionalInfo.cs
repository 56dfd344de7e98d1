/*
 * Extra details of an employee's payment summary for one payroll year, including whether the
 * employee was terminated.
 */
using System;

namespace VALNEVIK.Huxley.API.Core
{
    public interface IEmployeePaymentSummaryAdditionalInfo
    {
        Guid? EmployeePaymentSummaryGuid { get; set; }
        bool IsOriginal { get; set; }
        int PayrollYear { get; set; }
        bool IsTerminated { get; set; }
    }
}
