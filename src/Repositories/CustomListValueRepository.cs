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
    /// Custom list value repository class
    /// </summary>
    public class CustomListValueRepository : Repository<ISAPICustomListValue>, ICustomListValueRepository
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="profile">The profile</param>
        protected CustomListValueRepository(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// Gets custom list values by a custom list
        /// </summary>
        /// <param name="uow">The unit of work</param>
        /// <param name="listID">The custom list ID</param>
        /// <returns>Returns custom list values by a custom list</returns>
        public IEnumerable<ISAPICustomListValue> GetCustomListValuesByCustomList(IUnitOfWork uow, int listID)
        {
            // Returns only the values belonging to the list with this id.
            return ((ICustomListValueManager) GetManager(uow)).GetCustomListValuesByCustomList(listID);
        }

        /// <summary>
        /// Gets a new custom list value in the specified list
        /// </summary>
        /// <param name="listID">The custom list ID</param>
        /// <returns>Returns a new custom list value in the specified list</returns>
        public ICustomListValue GetNewCustomListValue(int listID)
        {
            // The value is tied to its list only by this id; the list is not checked to exist
            // here.
            return new CustomListValue {CustomListId = listID};
        }
    }
}
