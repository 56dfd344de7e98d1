/*
 * Settlement line for a sale return, tied to a sale event through a non-nullable id.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ISettleSaleReturnToSaleEventLine
    {
        int SaleEventId { get; set; }
    }
}
