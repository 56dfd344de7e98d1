/*
 * Event voucher type; adds nothing to IVoucher.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISAPIEventVoucher : IVoucher
    {
    }
}
