namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    /// <summary>
    /// One payroll category's figures in an employee's payroll history.
    /// </summary>
    public interface ISAPIEmployeePayrollHistoryPayrollCategory
    {
        ISAPIEmployeePayrollHistoryPayrollCategory Clone();
    }
}
