/*
 * A sale that adds a settable, nullable activity slip transaction id.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleQuote : ISale
    {
        int? ActivitySlipTransactionId { get; set; }
    }
}
