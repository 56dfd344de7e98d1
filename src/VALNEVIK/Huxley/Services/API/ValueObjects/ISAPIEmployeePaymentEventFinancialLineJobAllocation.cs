/*
 * Employee payment event job allocation with a settable job id and reimbursed flag, and a get-only
 * Amount typed as IMutableAmount.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.ValueObjects
{
    public interface ISAPIEmployeePaymentEventFinancialLineJobAllocation : IEmployeePaymentEventFinancialLineJobAllocation
    {
        int JobId { get; set; }
        IMutableAmount Amount { get; }
        bool IsReimbursed { get; set; }
    }
}
