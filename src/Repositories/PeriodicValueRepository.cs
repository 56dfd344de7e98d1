/*
 * Base for repositories whose items are identified by a key and must exist at most once per key.
 * GetItemByKey resolves a key by checking pending updates, then pending inserts, then stored rows,
 * and creates a new unsaved item when none is found. Update uses the same pending-insert check so
 * a key is not handed to Insert twice. Both methods use CurrentChangeSet when a caller has set it
 * and otherwise ask the unit of work, so setting it lets several calls share one change set until
 * ResetCurrentChangeSet clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
     public abstract class PeriodicValueRepository<TISAPIAggregate, TEntity, TKey> : Repository<TISAPIAggregate>, IPeriodicValueRepository<TISAPIAggregate, TKey>
          where TISAPIAggregate : class, IPeriodicValue<TKey>
          where TEntity : BusinessObject, TISAPIAggregate
          where TKey : class, IEquatable<TKey>
     {
          /// <summary>
          /// A null value means the unit of work's own change set is used. The constructor starts
          /// it as null.
          /// </summary>
          private ChangeSet _currentChangeSet;
          public abstract TISAPIAggregate GetNewItem(TKey key);
          protected abstract IEnumerable<TISAPIAggregate> GetItemsByKey(IUnitOfWork ds, TKey key);
          protected abstract IQueryable<TEntity> GetByKeyQuery(IUnitOfWork uow, TKey key);

          internal PeriodicValueRepository(IProductProfile productProfile)
               : base(productProfile)
          {
               ResetCurrentChangeSet();
          }

          public override void Update(IUnitOfWork uow, TISAPIAggregate aggregate)
          {
               if (((IBusinessObject)aggregate).IsNew)
               {
                    var changeSet = CurrentChangeSet ?? uow.GetChangeSet();
                    // A new aggregate whose key already has a pending insert goes to
                    // PrepareItemForInsert instead of Insert. The Inserts.Any() test skips the key
                    // search when nothing is pending.
                    if (changeSet.Inserts.Any() && GetFromChangeSet(changeSet.Inserts, aggregate.GetKey()).Any())
                    {
                         PrepareItemForInsert(uow, aggregate);
                    }
                    else
                    {
                         Insert(uow, aggregate);
                    }

               }
               else
               {
                    base.Update(uow, aggregate);
               }
          }
          
          public IEnumerable<TISAPIAggregate> GetItems(IUnitOfWork ds, IExecutableQuery<TISAPIAggregate> query)
          {
               return query.DoQuery(ds.GetTable<TEntity>());
          }

          public TISAPIAggregate GetItemByKey(IUnitOfWork uow, TKey key)
          {
               // The order matters: pending updates win over pending inserts, and pending inserts
               // win over stored rows, so callers see unsaved changes first.
               var changeSet = CurrentChangeSet ?? uow.GetChangeSet();

               var items = GetFromChangeSet(changeSet.Updates, key);
               if (items.Any())
               {
                    return items.First();
               }

               items = GetFromChangeSet(changeSet.Inserts, key);
               if (items.Any())
               {
                    return items.First();
               }

               // ToList runs the key query once, and Count and Any below work on that list. For
               // example, zero rows gives a fresh item from GetNewItem, one row is returned, and
               // two or more rows throw.
               items = GetByKeyQuery(uow, key).ToList();

               if (items.Count() == 1)
               {
                    return items.Single();
               }

               if (!items.Any())
               {
                    return GetNewItem(key);
               }

               throw new HuxleyDataException(ExceptionCodes.GeneralApplicationError, "More than one entry exists sharing the same Key.");
          }


          public void ResetCurrentChangeSet()
          {
               _currentChangeSet = null;
          }

          public ChangeSet CurrentChangeSet
          {
               get { return _currentChangeSet; }
               set { _currentChangeSet = value; }
          }

          private static IEnumerable<TISAPIAggregate> GetFromChangeSet(IEnumerable<object> list, TKey key)
          {
               // OfType skips change-set objects of other entity types, and matching uses the
               // key's IEquatable Equals.
               return list.OfType<TEntity>().Where(a => key.Equals(a.GetKey()));
          }
     }
}
