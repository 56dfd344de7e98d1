/*
 * Pay-bill line that refers to both a purchase event id and a transaction event id.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IPayBillToPurchaseEventLine
    {
        int PurchaseEventId { get; set; }
        int TransactionEventId { get; set; }
    }
}
