/*
 * Settlement line for a sale return, tied to a sale order through a non-nullable id.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ISettleSaleReturnToSaleOrderLine
    {
        int SaleOrderId { get; set; }
    }
}
