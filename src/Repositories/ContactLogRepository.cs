/*
 * Gives card-scoped access to contact log records. New items come from a factory that is cast once
 * in the constructor. Counts and listings filter the ContactLog table of the given unit of work by
 * CardRecordId.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class ContactLogRepository : Repository<ISAPIContactLog>, IContactLogRepository
    {
        private readonly IContactLogFactory _factory;

        internal ContactLogRepository(IProductProfile productProfile) : base(productProfile)
        {
            // The factory is fetched and cast once here and reused by GetNewItem, so a GetFactory
            // result that is not an IContactLogFactory makes construction fail with an
            // InvalidCastException.
            _factory = (IContactLogFactory)GetFactory();
        }

        public ISAPIContactLog GetNewItem(int cardId)
        {
            return _factory.GetNewItem(cardId);
        }

        public int GetContactLogCountByCardId(IUnitOfWork uow, int cardId)
        {
            return uow.GetTable<ContactLog>().Count(c => c.CardRecordId == cardId);
        }

        public IEnumerable<ISAPIContactLog> GetItemsByCardId(IUnitOfWork uow, int cardId)
        {
            // The Where is deferred, so rows are read only when the caller enumerates the result.
            return uow.GetTable<ContactLog>().Where(c => c.CardRecordId == cardId);
        }
    }
}
