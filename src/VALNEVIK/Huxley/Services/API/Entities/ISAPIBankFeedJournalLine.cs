/*
 * An aggregate root pairing one bank feed transaction with one journal line, both settable.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIBankFeedJournalLine : IAggregateRoot
    {
        ISAPIBankFeedTransaction BankFeedTransaction { get; set; }
        ISAPIJournalLine JournalLine { get; set; }
    }
}
