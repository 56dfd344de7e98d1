/*
 * A sale order voucher that adds a status and a nullable activity slip transaction id.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleOrder : IVoucher
    {
        SaleOrderStatus Status { get; set; }
        int? ActivitySlipTransactionId { get; set; }
    }
}
