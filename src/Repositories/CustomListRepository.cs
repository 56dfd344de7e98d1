using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Custom list repository class
    /// </summary>
    public class CustomListRepository : Repository<ISAPICustomList>, ICustomListRepository
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="profile">The profile</param>
        protected CustomListRepository(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// Gets a custom list by type and index
        /// </summary>
        /// <param name="uow">The unit of work</param>
        /// <param name="type">The type</param>
        /// <param name="index">The index</param>
        /// <returns>Returns a custom list by type and index</returns>
        public ISAPICustomList GetCustomListByTypeIndex(IUnitOfWork uow, CustomListType type, int index)
        {
            // Type and index together identify a single list; the lookup is done by the custom
            // list manager.
            return ((ICustomListManager) GetManager(uow)).GetCustomListByTypeIndex(type, index);
        }

        /// <summary>
        /// Gets a custom list by type
        /// </summary>
        /// <param name="uow">The unit of work</param>
        /// <param name="type">The type</param>
        /// <returns></returns>
        public IEnumerable<ISAPICustomList> GetCustomListByType(IUnitOfWork uow, CustomListType type)
        {
            // Returns every list of the given type, whatever its index.
            return ((ICustomListManager) GetManager(uow)).GetCustomListByType(type);
        }

        /// <summary>
        /// Gets a new item for type with index
        /// </summary>
        /// <param name="type">The type</param>
        /// <param name="index">The index</param>
        /// <returns>Returns a new item</returns>
        public ICustomList GetNewItem(CustomListType type, int index)
        {
            // The list type is stored as the enum's integer value, and the new list exists only in
            // memory until it is saved.
            return new CustomList {ListType = (int) type, ListIndex = index};
        }

        /// <summary>
        /// Gets all custom lists
        /// </summary>
        /// <param name="uow">The unit of work</param>
        /// <returns>Returns all custom lists</returns>
        public IEnumerable<ISAPICustomList> GetAllCustomLists(IUnitOfWork uow)
        {
            // Returns lists of all types, as the manager provides them.
            return ((ICustomListManager) GetManager(uow)).GetAllCustomLists();
        }
    }
}
