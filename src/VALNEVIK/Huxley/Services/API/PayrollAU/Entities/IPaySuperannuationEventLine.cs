/*
 * Superannuation payment line as a business object holding non-nullable ids of the employee
 * payment event, its line, the fund and the account, plus a settable amount.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface IPaySuperannuationEventLine : IBusinessObject
    {
        int EmployeePaymentEventId { get; set; }
        int EmployeePaymentEventLineId { get; set; }
        int SuperannuationFundId { get; set; }
        int AccountId { get; set; }
        IMutableAmount Amount { get; set; }
    }
}
