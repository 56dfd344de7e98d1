/*
 * Payroll category ids of an employee payroll details line, without the line base.
 */
namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePayrollDetailsLine
    {
        int PayrollCategoryId { get; set; }
        int SalaryWagesPayrollCategoryId { get; set; }
    }
}
