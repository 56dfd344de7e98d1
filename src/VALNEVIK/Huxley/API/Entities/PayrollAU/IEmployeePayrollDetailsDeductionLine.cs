/*
 * Deduction line of payroll details that adds nothing to IEmployeePayrollDetailsLineBase.
 */
namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePayrollDetailsDeductionLine : IEmployeePayrollDetailsLineBase
    {
    }
}
