/*
 * Settable unit count, unit amounts (plain and foreign) and cost of sales of a time billing line.
 */
namespace VALNEVIK.Huxley.API
{
    public interface ITimeBillingLine
    {
        decimal UnitCount { get; set; }
        decimal UnitAmount { get; set; }
        decimal UnitAmountForeign { get; set; }
        decimal CostOfSales { get; set; }
    }
}
