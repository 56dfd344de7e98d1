/*
 * Exposes bank feed transactions through the shared business-object manager, adding nothing beyond
 * binding the entity and interface types to a unit of work.
 */
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Core;

using Microsoft.EntityFrameworkCore;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class BankFeedTransactionManager : BusinessObjectManager<ISAPIBankFeedTransaction, BankFeedTransaction>, IBankFeedTransactionManager
    {
        public BankFeedTransactionManager(IUnitOfWork uow)
            : base(uow)
        { }
    }
}
