/*
 * Stores item register values keyed by item ID, year and month through the PeriodicValueRepository
 * base. The overrides tell the base how to create a new register through the item register factory
 * and how to find existing rows for a key. Both lookups filter on all three key parts.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
        /// <summary>
        /// Reposotory for item register
        /// </summary>
        public class ItemRegisterRepository : PeriodicValueRepository<ISAPIItemRegister, ItemRegister, ItemRegisterKey>, IItemRegisterRepository
        {
                /// <summary>
                /// The constructor is internal, so only code in this assembly can create the
                /// repository even though the class is public.
                /// </summary>
                internal ItemRegisterRepository(IProductProfile profile) : base(profile) { }

                public override ISAPIItemRegister GetNewItem(ItemRegisterKey key)
                {
                        // Casts the base class's factory to IItemRegisterFactory, which throws
                        // InvalidCastException if the factory is of another type. The new item is
                        // built from the key's item ID, year and month.
                        return ((IItemRegisterFactory)GetFactory()).GetNewItem(key.ItemId, key.Year, key.Month);
                }

                protected override IEnumerable<ISAPIItemRegister> GetItemsByKey(IUnitOfWork ds, ItemRegisterKey key)
                {
                        // Returns a query that has not run yet; rows are read only when the base
                        // class enumerates it.
                        return ds.GetTable<ItemRegister>()
                                .Where(item => item.ItemId == key.ItemId && item.Year == key.Year && item.Month == key.Month);
                }

                protected override IQueryable<ItemRegister> GetByKeyQuery(IUnitOfWork uow, ItemRegisterKey key)
                {
                        // Applies the same three-part filter as GetItemsByKey, but returns it as
                        // an IQueryable so the base class can compose more query operators before
                        // it runs.
                        return uow.GetTable<ItemRegister>().Where(item => item.ItemId == key.ItemId && item.Year == key.Year && item.Month == key.Month);
                }
        }
}
