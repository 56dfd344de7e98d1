/*
 * Miscellaneous sale order line that joins the sale order base and financial line contracts.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ISaleOrderMiscellaneousLine : ISaleOrderLineBase, ISaleOrderFinancialLine
    {
    }
}
