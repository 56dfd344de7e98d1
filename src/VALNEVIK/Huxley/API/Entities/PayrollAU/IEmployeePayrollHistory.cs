/*
 * One employee's payroll history for a settable Year and PayrollMonth. It exposes get-only
 * PayrollYear and PayrollPeriod, and amounts keyed by IEmployeePayrollHistoryIndex.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePayrollHistory
    {
        int Year { get; set; }
        int PayrollMonth { get; set; }
        int EmployeeId { get; set; }
        int PayrollYear { get; }
        int PayrollPeriod { get; }
        /// <summary>
        /// Get-only, so entries are added or changed through the dictionary rather than by
        /// replacing it.
        /// </summary>
        IDictionary<IEmployeePayrollHistoryIndex, decimal> Amount { get; }
    }
}
