/*
 * The paid-to-date of an order, as a mutable local amount and a settable foreign decimal.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IOrderVoucher
    {
        IMutableAmount PaidToDate { get; }
        decimal PaidToDateForeign { get; set; }
    }
}
