/*
 * Repository for account identifier sequences. New sequence numbers come from a factory that the
 * constructor casts once and keeps. Lookups by account scan the item set that the base repository
 * returns.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using DataHandling = VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    internal class AccountIdentifierSequenceRepository : Repository<ISAPIAccountIdentifierSequence>, IAccountIdentifierSequenceRepository
    {
        private readonly IAccountIdentifierSequenceFactory _factory;

        internal AccountIdentifierSequenceRepository(IProductProfile profile) : base(profile)
        {
            _factory = (IAccountIdentifierSequenceFactory)GetFactory();
        }

        public ISAPISequenceNumber GetNewSequenceNumber()
        {
            return _factory.GetNewSequenceNumber();
        }
        public ISAPIAccountIdentifierSequence GetItemByAccountId(IUnitOfWork uow, int accountId)
        {
            // Returns the first sequence whose AccountId matches, or null when none does; if
            // several match, the one returned depends on the order GetAllItems yields.
            return GetAllItems(uow).FirstOrDefault(a => a.AccountId == accountId);
        }
    }

    
}
