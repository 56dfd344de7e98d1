using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class CardCustomFieldValueManager : BusinessObjectManager<ISAPICardCustomFieldValue, CardCustomFieldValue>, ICardCustomFieldValueManager
    {
        public CardCustomFieldValueManager(IUnitOfWork dataContext) : base(dataContext) { }

        public override ISAPICardCustomFieldValue GetItemById(int id)
        {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }

        /// <summary>
        /// Filters on CardRecordId, so every value row that belongs to the card is returned.
        /// The result is a lazy query.
        /// </summary>
        public IEnumerable<ISAPICardCustomFieldValue> GetCardCustomFieldValueTypes(int cardId)
        {
             return Table.Where(a => a.CardRecordId == cardId);
            
        }
    }
}
