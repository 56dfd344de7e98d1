/*
 * Purchase order item line: a quantity, unit of measure, and local and foreign unit prices, each
 * with an Inclusive form, plus optional item and location ids.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IPurchaseOrderItemLine : IPurchaseOrderFinancialLine
    {
        decimal? UnitCount { get; set; }
        string UnitOfMeasure { get; set; }
        decimal? UnitAmount { get; set; }
        decimal? UnitAmountForeign { get; set; }
        /// <summary>
        /// Not nullable, unlike the unit figures beside it, so it cannot express an unset discount.
        /// </summary>
        decimal PercentDiscount { get; set; }
        int? ItemId { get; set; }
        int? LocationId { get; set; }
        decimal? UnitAmountInclusive { get; set; }
        decimal? UnitAmountInclusiveForeign { get; set; }
    }
}
