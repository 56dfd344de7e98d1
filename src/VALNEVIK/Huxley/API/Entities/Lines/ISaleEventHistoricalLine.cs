/*
 * Historical sale line that joins the sale base, financial base and amounts contracts, with no
 * members added.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ISaleEventHistoricalLine : ISaleEventLineBase, IFinancialLineBase, IAmountsLine
    {
    }
}
