/*
 * Where a voucher came from; Unspecified, at zero, is the default.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public enum VoucherOrigin
    {
        Unspecified = 0,
        Discount = 1
    }
}
