/*
 * Voucher subtotal and tax subtotal, each as an amount plus a foreign-currency decimal.
 */
namespace VALNEVIK.Huxley.API.Core
{
    public interface IVoucherSubTotalLine
    {
        IAmount SubTotal { get; }
        decimal SubTotalForeign { get; }
        IAmount TaxSubTotal { get; }
        decimal TaxSubTotalForeign { get; }
    }
}
