/*
 * Reads and creates foreign-currency balances, each keyed by a card and a currency.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class CardBalanceForeignRepository : Repository<ISAPICardBalanceForeign>, ICardBalanceForeignRepository
    {
        internal CardBalanceForeignRepository(IProductProfile productProfile) : base(productProfile)
        {
        }

        /// <summary>
        /// The parameter order is currency first, then card, unlike the lookups below; the item
        /// comes from the base GetNewItem with both ids filled in.
        /// </summary>
        public ISAPICardBalanceForeign GetNewItem(int currencyId, int cardId)
        {
            var showTrackFiles = base.GetNewItem();
            showTrackFiles.CardId = cardId;
            showTrackFiles.ForeignCurrencyId = currencyId;
            return showTrackFiles;
        }
        
        public ISAPICardBalanceForeign GetItemByCardIdAndCurrencyId(IUnitOfWork uow, int cardId, int currencyId)
        {
            return uow.GetTable<CardBalanceForeign>()
                .Where(item => item.CardId == cardId
                    && item.ForeignCurrencyId == currencyId)
                .SingleOrDefault();
        }
        /// <summary>
        /// Returns the stored balance, or a new item with both ids set; like the plain lookup, it
        /// throws if the pair matches more than one row.
        /// </summary>
        public ISAPICardBalanceForeign GetOrCreateItemByCardIdAndCurrencyId(IUnitOfWork uow, int cardId, int currencyId)
        {
            ISAPICardBalanceForeign balance = uow.GetTable<CardBalanceForeign>()
                .Where(item => item.CardId == cardId
                    && item.ForeignCurrencyId == currencyId)
                .SingleOrDefault();

            if (balance == null)
            {
                balance = GetNewItem(currencyId, cardId);
            }
            return balance;
        }


        /// <summary>
        /// The result is an unexecuted IQueryable and holds every currency balance of the card.
        /// </summary>
        public IQueryable<ISAPICardBalanceForeign> GetItemByCardId(IUnitOfWork uow, int cardId)
        {
            return uow.GetTable<CardBalanceForeign>()
                .Where(item => item.CardId == cardId);
        }
    }
}
