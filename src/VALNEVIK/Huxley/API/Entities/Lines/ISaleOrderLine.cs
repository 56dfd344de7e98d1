/*
 * Sale order line with an optional Inclusive unit amount and a SetUnitAmountInclusive operation
 * that takes no arguments.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ISaleOrderLine : ISaleOrderLineBase
    {
        decimal? UnitAmountInclusive { get; set; }
        void SetUnitAmountInclusive();
    }
}
