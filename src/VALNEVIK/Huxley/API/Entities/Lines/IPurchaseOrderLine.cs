/*
 * Purchase order line with an optional quantity, unit of measure, local and foreign unit prices
 * and their Inclusive forms, plus a discount and an activity id.
 */
using System;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IPurchaseOrderLine : IPurchaseOrderFinancialLine
    {
        decimal? UnitCount { get; set; }
        string UnitOfMeasure { get; set; }
        decimal? UnitAmount { get; set; }
        decimal? UnitAmountForeign { get; set; }
        decimal? UnitAmountInclusive { get; set; }
        decimal? UnitAmountInclusiveForeign { get; set; }
        /// <summary>
        /// Nullable here, whereas IPurchaseOrderItemLine declares the same discount as a plain
        /// decimal.
        /// </summary>
        decimal? PercentDiscount { get; set; }
        Int32? ActivityId { get; set; }
    }
}
