/*
 * Repository for transfer money events: it creates them from templates through the factory and
 * finds the events that reference a category. The count and the listing reuse one private query,
 * so they always agree on which events are referencing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Events;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.BusinessLayer.Utilities;


namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class TransferMoneyEventRepository : Repository<ISAPITransferMoneyEvent>, ITransferMoneyEventRepository
    {
        internal TransferMoneyEventRepository(IProductProfile productProfile) : base(productProfile) { }

        public ISAPITransferMoneyEvent GetNewItem(ITransferMoneyEventTemplate template)
        {
            return ((ITransferMoneyEventFactory)GetFactory()).GetNewItem(template);
        }

        public int ItemCountReferencedByCategory(IUnitOfWork uow, int categoryId)
        {
            // Count is applied to the query itself rather than to a loaded list.
            return TransferMoneyEventsReferencingCategory(uow, categoryId).Count();
        }

        public IEnumerable<ISAPITransferMoneyEvent> GetItemsByCategoryId(IUnitOfWork uow, int categoryId)
        {
            // Hands back the unexecuted query; it runs again each time the caller enumerates it.
            return TransferMoneyEventsReferencingCategory(uow, categoryId);
        }

        private static IQueryable<TransferMoneyEvent> TransferMoneyEventsReferencingCategory(IUnitOfWork uow, int categoryId)
        {
            // Transfer events are read from the BusinessEvent table, so OfType narrows to the
            // TransferMoneyEvent subtype before the category filter.
            return uow.GetTable<BusinessEvent>().OfType<TransferMoneyEvent>()
                .Where(e => e.CategoryId == categoryId);
        }
    }
}
