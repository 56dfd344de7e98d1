/*
 * Links a pay event to its employee payment event, which can be both read and set.
 */
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.API.Core
{
    public interface IEmployeePayEvent
    {
        IEmployeePaymentEvent EmployeePaymentEvent { get; set; }
    }
}
