/*
 * Holds an optional gain/loss account id and amount; both are nullable and settable.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IGainLossInfoProvider
    {
        int? GainLossAccountId { get; set; }
        decimal? GainLossAmount { get; set; }
    }
}
