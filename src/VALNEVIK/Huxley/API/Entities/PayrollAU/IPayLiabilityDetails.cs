/*
 * One liability detail entry, tied to an employee payment event and its line, with a get-only
 * amount.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IPayLiabilityDetails : IBusinessObject
    {
        IMutableAmount Amount { get; }
        int EmployeePaymentEventId { get; set; }
        int EmployeePaymentEventLineId { get; set; }
    }
}
