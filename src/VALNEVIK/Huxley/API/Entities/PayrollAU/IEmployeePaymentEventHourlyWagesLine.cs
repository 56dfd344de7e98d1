/*
 * Hourly wages line of an employee payment event that joins the line base and financial contracts.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentEventHourlyWagesLine : IEmployeePaymentEventLineBase, IEmployeePaymentEventFinancialLine
    {
    }
}
