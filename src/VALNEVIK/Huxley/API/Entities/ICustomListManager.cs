/*
 * Declares custom list lookups: one list by type and index, all lists of a type, and all custom
 * lists.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Collections.Generic;


namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICustomListManager : IBusinessObjectManager<ISAPICustomList>
    {
        ISAPICustomList GetCustomListByTypeIndex(CustomListType type, int index);
        IEnumerable<ISAPICustomList> GetCustomListByType(CustomListType type);
        IEnumerable<ISAPICustomList> GetAllCustomLists();
    }
}
