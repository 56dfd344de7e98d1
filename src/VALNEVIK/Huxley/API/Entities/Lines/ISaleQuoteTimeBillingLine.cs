/*
 * Time billing quote line on the quote base with a unit of measure and a cost of sales; its
 * foreign unit amount cannot be null, while both Inclusive unit amounts may be null.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ISaleQuoteTimeBillingLine : ISaleQuoteLineBase, IVoucherTimeBillingLine
    {
        string UnitOfMeasure { get; set; }
        decimal UnitAmountForeign { get; set; }
        decimal? UnitAmountInclusive { get; set; }
        decimal? UnitAmountInclusiveForeign { get; set; }
        decimal CostOfSales { get; set; }
    }
}
