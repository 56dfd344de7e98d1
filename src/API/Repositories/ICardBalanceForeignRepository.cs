/*
 * Declares per-card, per-currency balance access: reads by card alone or by card and currency,
 * plus construction of new entities.
 */
using System.Linq;

using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface ICardBalanceForeignRepository : IRepository<ISAPICardBalanceForeign>
    {
        ISAPICardBalanceForeign GetItemByCardIdAndCurrencyId(IUnitOfWork uow, int cardId, int currencyId);

        ISAPICardBalanceForeign GetOrCreateItemByCardIdAndCurrencyId(
            IUnitOfWork uow, int cardId, int currencyId
        );

        /// <summary>
        /// Returns IQueryable, so callers can add further query operators to the result.
        /// </summary>
        IQueryable<ISAPICardBalanceForeign> GetItemByCardId(IUnitOfWork uow, int cardId);
        /// <summary>
        /// Takes no unit of work, unlike the reads, and its argument order is currency then card,
        /// the reverse of the other methods.
        /// </summary>
        ISAPICardBalanceForeign GetNewItem(int currencyId, int cardId);
    }
}
