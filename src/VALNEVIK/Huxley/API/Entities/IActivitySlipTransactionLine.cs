/*
 * One activity slip's amount and units within a transaction; only the transaction id can be set.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IActivitySlipTransactionLine
    {
        decimal Amount { get; }
        decimal Units { get; }
        int ActivitySlipId { get; }
        int ActivitySlipTransactionId { get; set; }
    }
}
