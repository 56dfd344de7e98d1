/*
 * Service-layer journal transaction: an aggregate root that can refer to its business event both
 * as an object and as a nullable id, and that also carries an entry status, a journal type, an
 * optional group id and a row hash.
 */
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIJournalTransaction : IAggregateRoot, IJournalTransaction
    {
        IBusinessEventBase BusinessEvent { get; set; }
        int? BusinessEventID { get; set; }
        JStatus EntryStatus { get; set; }
        int? GroupId { get; set; }
        SourceJournalType JournalType { get; set; }
        byte[] RowHash { get; set; }
    }
}
