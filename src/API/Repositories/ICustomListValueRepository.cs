/*
 * Reads the values belonging to a custom list by list ID and makes a new value for a list ID
 * without a unit of work.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface ICustomListValueRepository : IRepository<ISAPICustomListValue>
    {
        IEnumerable<ISAPICustomListValue> GetCustomListValuesByCustomList(IUnitOfWork uow, int listID);
        ICustomListValue GetNewCustomListValue(int listID);
    }
}
