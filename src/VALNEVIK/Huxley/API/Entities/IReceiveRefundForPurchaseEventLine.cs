/*
 * Refund line tied to one purchase event by a required id, with an amount, an optional foreign
 * amount and an account.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IReceiveRefundForPurchaseEventLine : IBusinessEventLine, IBusinessObject
    {
        IMutableAmount Amount { get; }
        decimal? AmountForeign { get; set; }
        int? AccountId { get; set; }
        int PurchaseEventId { get; set; }
    }
}
