/*
 * Links a line to an order voucher id with a settable amount; the foreign amount can only be read.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IOrderLineToOrderVoucher
    {
        int OrderVoucherId { get; set; }
        decimal AmountValue { get; set; }
        decimal AmountForeignValue { get; }
    }
}
