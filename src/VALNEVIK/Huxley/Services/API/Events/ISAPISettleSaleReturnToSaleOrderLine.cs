
/*
 * Settle-sale-return line against a sale order; it adds nothing to the line base.
 */
namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPISettleSaleReturnToSaleOrderLine : ISAPISettleSaleReturnEventLineBase
    {
    }
}
