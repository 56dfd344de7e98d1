/*
 * Purchase order header line that takes only IPurchaseOrderLineBase, without the financial
 * contract.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IPurchaseOrderHeaderLine : IPurchaseOrderLineBase
    {
    }
}
