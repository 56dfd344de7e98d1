/*
 * Purchase quote item line that adds a nullable Inclusive unit amount to the financial line.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IPurchaseQuoteItemLine : IPurchaseQuoteFinancialLine
    {
        decimal? UnitAmountInclusive { get; set; }
    }
}
