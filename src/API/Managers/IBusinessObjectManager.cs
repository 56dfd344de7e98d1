/*
 * Generic manager contract for business objects of type T. It combines reads by id, queryable and
 * enumerated access, counts and existence checks with delete, insert and update, plus attaching
 * items to a context.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Services.Core;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    public interface IBusinessObjectManager<T>: IBusinessObjectManagerBase where T : IBusinessObject
    {
        T GetItemById(int id);
        IQueryable<T> GetMultipleItemsById(IEnumerable<int> ids);
        IQueryable<T> GetTable();
        IEnumerable<T> GetAllItems();
        int ItemCount();
        bool ItemExists(int id);

        bool Delete(T itemToDelete);
        /// <summary>
        /// This overload also takes a WarningsConfirmationDelegate callback alongside the item to
        /// delete.
        /// </summary>
        bool Delete(T itemToDelete, WarningsConfirmationDelegate warningsConfirmationCallback);
        bool InsertItem(T item);
        bool UpdateItem(T item);

        void AttachItem(T item);
        T GetItemById(int id, bool attachToContext);
    }
}
