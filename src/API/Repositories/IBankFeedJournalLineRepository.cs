/*
 * Bank feed journal line repository with lookups by an array of journal line ids or by one bank
 * feed transaction id, both under a unit of work.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IBankFeedJournalLineRepository: IRepository<ISAPIBankFeedJournalLine>
    {
        IEnumerable<ISAPIBankFeedJournalLine> GetItemsByJournalLines(IUnitOfWork uow, int[] journalLineIds);
        IEnumerable<ISAPIBankFeedJournalLine> GetItemsByBankFeedTransactionId(IUnitOfWork uow, int bankFeedTransactionId);
    }
}
