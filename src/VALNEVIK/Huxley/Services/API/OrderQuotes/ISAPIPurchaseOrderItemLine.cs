/*
 * Purchase order item line that is a financial, item and voucher item line, adding a nullable
 * inclusive unit amount.
 */
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPIPurchaseOrderItemLine : ISAPIPurchaseOrderFinancialLine, IItemLine, IVoucherItemLine
    {
        decimal? UnitAmountInclusive { get; set; }
    }
}
