/*
 * A quote voucher that adds a settable sale quote status.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleQuoteVoucher : IQuoteVoucher
    {
        SaleQuoteStatus Status { get; set; }
    }
}
