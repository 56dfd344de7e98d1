/*
 * Declares a custom list value manager that adds fetching the values belonging to one custom list
 * id.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Collections.Generic;


namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICustomListValueManager : IBusinessObjectManager<ISAPICustomListValue>
    {
        IEnumerable<ISAPICustomListValue> GetCustomListValuesByCustomList(int customListId);
    }
}
