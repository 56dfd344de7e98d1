using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Periodic card values keyed by CardRegisterKey instead of a plain period key.
    /// </summary>
    public interface ICardRegisterRepository :
        IPeriodicValueRepository<ISAPICardRegister, CardRegisterKey>
    {
        /// <summary>
        /// Returns every register entry for the card across all periods.
        /// </summary>
        IEnumerable<ISAPICardRegister> GetItemByCardId(IUnitOfWork uow, int cardId);

        /// <summary>
        /// Substitute for IPeriodicValueRepository.TryGetItemsBulk
        /// This class could not maintain compatibility with the interface as it has a CardId and Period
        /// where the interface has a PeriodKey.  The WireType being mapped to by the ITransport method
        /// (CardRegisterServiceTransport.TryGetItemsBulk) was ENTPeriodValue.
        /// </summary>
        /// <param name="companyFile">The company file to get the period values from</param>
        /// <param name="keys">The CardId and Period that was being searched for</param>
        IEnumerable<ICardRegister> TryGetItemsBulk(ISAPICompanyFile companyFile, IList<CardRegisterKey> keys);
    }
}
