/*
 * Job id, mutable amount and reimbursed flag of one job allocation on an employee payment line.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IEmployeePaymentEventFinancialLineJobAllocation
    {
        int JobId { get; set; }
        IMutableAmount Amount { get; }
        bool IsReimbursed { get; set; }
    }
}
