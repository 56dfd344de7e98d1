/*
 * Looks up custom lists, each identified by a list type and an index within that type. The enum is
 * compared as its integer value.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class CustomListManager : BusinessObjectManager<ISAPICustomList, CustomList>, ICustomListManager
    {
        public CustomListManager(IUnitOfWork dataContext) : base(dataContext) { }

        public override ISAPICustomList GetItemById(int id)
        {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }

        public ISAPICustomList GetCustomListByTypeIndex(CustomListType type, int index)
        {
            // The enum is cast once into a local that the predicate captures.
            int intCustomListType = (int)type;
            // Reads from UnitOfWork.GetTable<CustomList>() directly instead of the Table property.
            // It gives null when no list matches and throws if several do.
            return UnitOfWork.GetTable<CustomList>().SingleOrDefault(customList => customList.ListType == intCustomListType && customList.ListIndex == index);
        }

        public IEnumerable<ISAPICustomList> GetCustomListByType(CustomListType type)
        {
            return Table.Where(c => c.ListType == (int)type);
        }

        public IEnumerable<ISAPICustomList> GetAllCustomLists()
        {
            // Returns the table itself, unfiltered and not materialised.
            return Table;
        }
    }
}
