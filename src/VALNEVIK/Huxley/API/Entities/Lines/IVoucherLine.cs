namespace VALNEVIK.Huxley.API.Entities.Lines
{
    /// <summary>
    /// A voucher line with an amount and the tax worked out for it.
    /// </summary>
    public interface IVoucherLine : IFinancialLineBase, IAmountsLine
    {
    }
}
