
/*
 * A payroll-details financial line whose Amount can be read and written.
 */
namespace VALNEVIK.Huxley.API
{
    public interface IEmployeePayrollDetailsSettableFinancialLine
    {
        decimal Amount { get; set; }
    }
}
