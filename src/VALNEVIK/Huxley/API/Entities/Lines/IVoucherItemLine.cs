/*
 * Voucher item line with a unit count, get-only mutable unit and total amounts with foreign values
 * that may be null, a non-nullable discount and an optional item id.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IVoucherItemLine : IVoucherLine
    {
        decimal UnitCount { get; set; }
        IMutableAmount UnitAmount { get; }
        decimal? UnitAmountForeign { get; set; }
        IMutableAmount TotalAmount { get; }
        decimal? TotalAmountForeign { get; set; }
        decimal PercentDiscount { get; set; }
        int? ItemId { get; set; }
    }
}
