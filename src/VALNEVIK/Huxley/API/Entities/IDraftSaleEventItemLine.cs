/*
 * A draft voucher item line that adds a non-nullable, settable UnitBackOrder value.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IDraftSaleEventItemLine : IDraftVoucherItemLine
    {
        decimal UnitBackOrder { get; set; }
    }
}
