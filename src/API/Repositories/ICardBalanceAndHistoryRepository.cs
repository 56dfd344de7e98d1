/*
 * Adds to the generic repository one read that returns a single balance-and-history entity for a
 * card ID.
 */
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface ICardBalanceAndHistoryRepository : IRepository<ISAPICardBalanceAndHistory>
    {
        ISAPICardBalanceAndHistory GetItemByCardId(IUnitOfWork uow, int cardId);
    }
}
