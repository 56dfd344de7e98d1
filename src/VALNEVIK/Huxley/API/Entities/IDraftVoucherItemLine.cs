/*
 * TotalAmount and UnitAmount are read-only, while their Foreign counterparts and UnitCount are
 * settable; all five are nullable.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IDraftVoucherItemLine
    {
        decimal? TotalAmount { get; }
        decimal? TotalAmountForeign { get; set; }
        decimal? UnitAmount { get; }
        decimal? UnitAmountForeign { get; set; }
        decimal? UnitCount { get; set; }
    }
}
