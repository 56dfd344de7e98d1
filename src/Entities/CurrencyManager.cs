/*
 * Exposes currencies through the generic manager base with no overrides, so every lookup comes
 * from BusinessObjectManager.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class CurrencyManager : BusinessObjectManager<ISAPICurrency, Currency>, ICurrencyManager
    {
        public CurrencyManager(IUnitOfWork dc) : base(dc) { }

    }
}
