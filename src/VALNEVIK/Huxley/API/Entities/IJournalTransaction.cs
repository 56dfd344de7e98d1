/*
 * A business object exposing a getter-only list of journal lines, a read-only balance, its source
 * journal type and an optional business event id.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IJournalTransaction : IBusinessObject
    {
        IList<IJournalLine> JournalLines { get; }
        IAmount Balance { get; }
        SourceJournalType JournalType { get; }
        int? BusinessEventId { get; }
    }
}
