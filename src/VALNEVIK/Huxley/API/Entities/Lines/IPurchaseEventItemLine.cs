/*
 * Purchase item line that adds two nullable unit amounts, a plain one and an Inclusive one, to the
 * financial line.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IPurchaseEventItemLine : IPurchaseEventFinancialLine
    {
        decimal? UnitAmount { get; set; }
        decimal? UnitAmountInclusive { get; set; }
    }
}
