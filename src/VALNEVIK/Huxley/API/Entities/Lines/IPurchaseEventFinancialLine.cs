/*
 * Purchase event financial line that adds a settable reimbursed flag to its two base contracts.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IPurchaseEventFinancialLine : IPurchaseEventLineBase, IVoucherFinancialLine
    {
        bool IsReimbursed { get; set; }
    }
}
