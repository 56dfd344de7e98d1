/*
 * An event line contract with a mutable Amount, a settable TaxTransaction, an optional AccountId
 * and an IsReimbursed flag.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICashPaymentEventLineBase : IBusinessEventLine
    {
        IMutableAmount Amount { get; }
        ITaxTransaction TaxTransaction { get; set; }
        int? AccountId { get; set; }
        bool IsReimbursed { get; set; }
    }
}
