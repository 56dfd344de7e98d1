/*
 * Carries a settable, non-nullable transaction event id.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IBusinessEventLineToTransactionEvent
    {
        int TransactionEventId { get; set; }
    }
}
