/*
 * Looks up custom list values, either by record id or as all the values of one custom list.
 */
using System.Linq;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class CustomListValueManager : BusinessObjectManager<ISAPICustomListValue, CustomListValue>, ICustomListValueManager
    {

        public CustomListValueManager(IUnitOfWork dc) : base(dc) { }

        public override ISAPICustomListValue GetItemById(int id)
        {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
        public IEnumerable<ISAPICustomListValue> GetCustomListValuesByCustomList(int customListId)
        {
            // Matches on the RecordID of each value's CustomList reference. The result is a query
            // that runs only when it is enumerated, so each enumeration reads the table again.
            var CustomListEntityCustomListValues = Table.Where(p => p.CustomList.RecordID == customListId);
            return CustomListEntityCustomListValues;
        }
    }

       
}
