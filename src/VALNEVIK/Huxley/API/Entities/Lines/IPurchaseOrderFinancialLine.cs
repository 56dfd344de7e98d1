/*
 * Purchase order financial line that joins the order base, financial base and amounts contracts,
 * with no members added.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IPurchaseOrderFinancialLine : IPurchaseOrderLineBase, IFinancialLineBase, IAmountsLine
    {
    }
}
