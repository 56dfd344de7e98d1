/*
 * Handles contact log entries tied to a card: a new entry for a card ID, plus a count and a list
 * by card.
 */
using System.Collections.Generic;

using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IContactLogRepository : IRepository<ISAPIContactLog>
    {
        ISAPIContactLog GetNewItem(int cardId);

        int GetContactLogCountByCardId(IUnitOfWork uow, int cardId);

        IEnumerable<ISAPIContactLog> GetItemsByCardId(IUnitOfWork uow, int cardId);
    }
}
