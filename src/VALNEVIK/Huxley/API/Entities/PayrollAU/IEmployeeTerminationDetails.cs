/*
 * Records when and how an employee was terminated, who did it, and the reason given.
 */
using System;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeeTerminationDetails
    {
        DateTime TerminationDate { get; set; }
        string TerminatedBy { get; set; }
        EmployeeTerminationMethod TerminationMethod { get; set; }
        string TerminationReason { get; set; }
    }
}
