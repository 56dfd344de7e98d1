/*
 * Refund line for a sale event. Amount is get-only, so callers change the value through the
 * IMutableAmount it returns; the account id and foreign amount may be null.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IPayRefundForSaleEventLine : IBusinessEventLine, IBusinessObject
    {
        IMutableAmount Amount { get; }

        int? AccountId { get; set; }

        decimal? AmountForeign { get; set; }
    }
}
