/*
 * Purchase quote voucher exposing a foreign purchase flag and an inclusive amount.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IPurchaseQuote : IVoucher
    {
        bool IsForeignPurchase { get; }
        IMutableAmount InclusiveAmount { get; }
    }
}
