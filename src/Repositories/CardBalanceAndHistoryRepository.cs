/*
 * Looks up the balance and history record for a single card.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Extensions;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class CardBalanceAndHistoryRepository : Repository<ISAPICardBalanceAndHistory>, ICardBalanceAndHistoryRepository
    {
        internal CardBalanceAndHistoryRepository(IProductProfile productProfile) : base(productProfile)
        {
        }

        public ISAPICardBalanceAndHistory GetItemByCardId(IUnitOfWork uow, int cardId)
        {
            // SingleOrDefault returns null when the card has no record and throws when it has more
            // than one.
            return uow.GetTable<CardBalanceAndHistory>().Where(item => item.CardId == cardId).SingleOrDefault();
        }
    }
}
