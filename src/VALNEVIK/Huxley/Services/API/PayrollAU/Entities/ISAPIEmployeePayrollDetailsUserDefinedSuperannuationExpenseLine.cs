/*
 * User-defined superannuation expense line of payroll details, a settable financial line.
 */
namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIEmployeePayrollDetailsUserDefinedSuperannuationExpenseLine : ISAPIEmployeePayrollDetailsSettableFinancialLine
    {
    }
}
