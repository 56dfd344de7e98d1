/*
 * Declares an inventory event line with unit and total amounts, each paired with an optional
 * foreign-currency amount.
 */
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.BusinessLayer.API
{
    public interface IInventoryAmountEventLine : IInventoryBasedEventLine, IBusinessObjectLine
    {
        decimal UnitAmount { get; set; }
        decimal? UnitAmountForeign { get; set; }

        decimal TotalAmount { get; set; }
        decimal? TotalAmountForeign { get; set; }
    }
}
