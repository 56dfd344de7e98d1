/*
 * Historical purchase line that joins the purchase base, financial base and amounts contracts and
 * adds no members.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IPurchaseEventHistoricalLine : IPurchaseEventLineBase, IFinancialLineBase, IAmountsLine
    {
    }
}
