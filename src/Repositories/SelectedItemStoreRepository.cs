/*
 * Adds, deletes and looks up saved selected items through the SavedSelectedItem table of the given
 * unit of work. Insert and DeleteSelectedItem cast that table to IEFCoreTable and hand the whole
 * list to InsertAllOnSubmit or DeleteAllOnSubmit. The cast throws if the table does not implement
 * that interface.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class SelectedItemStoreRepository : Repository<ISAPISavedSelectedItem>, ISelectedItemStoreRepository
    {
        public SelectedItemStoreRepository(IProductProfile profile) : base(profile)
        {
        }

        public void Insert(IUnitOfWork uow, IList<ISAPISavedSelectedItem> aggregates)
        {
            ((IEFCoreTable)uow.GetTable<SavedSelectedItem>()).InsertAllOnSubmit(aggregates);
        }

        public void DeleteSelectedItem(IUnitOfWork uow, IList<ISAPISavedSelectedItem> aggregates)
        {
            ((IEFCoreTable)uow.GetTable<SavedSelectedItem>()).DeleteAllOnSubmit(aggregates);
        }

        public IEnumerable<ISAPISavedSelectedItem> GetSelectedItems(IUnitOfWork uow, string name)
        {
            // Returns a deferred query that matches Name exactly; no matches give an empty
            // sequence.
            return uow.GetTable<SavedSelectedItem>().Where(x => x.Name == name);
        }
    }
}
