namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ISaleOrderTimeBillingLine : IVoucherTimeBillingLine, IFinancialLineBase
    {
        /// <summary>
        /// Unit price including tax; null until it is worked out from the line's tax.
        /// </summary>
        decimal? UnitAmountInclusive { get; set; }
    }
}
