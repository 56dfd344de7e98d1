/*
 * A business object for one journal line: its parent transaction, an optional account id, a credit
 * flag, a mutable amount and a settable foreign amount.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IJournalLine : IBusinessObject
    {
        IJournalTransaction JournalParent { get; set; }
        decimal AmountForeign { get; set; }
        bool IsCredit { get; set; }
        int? AccountId { get; set; }
        IMutableAmount Amount { get; }
    }
}
