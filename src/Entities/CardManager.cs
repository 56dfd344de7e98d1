/*
 * Checks for and fetches card records by record ID, going straight to the data context's card
 * table instead of the base manager's Table.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class CardManager : BusinessObjectManager<ISAPICard, Card>, ICardManager
    {
        public CardManager(IUnitOfWork dc) : base(dc) { }

        /// <summary>
        /// Passes true to GetTable, unlike GetItemById. Returns true as soon as any card row with
        /// this ID is found.
        /// </summary>
        public override bool ItemExists(int id)
        {
            return ((IDataContext)UnitOfWork).GetTable<Card>(true).Any(i => i.RecordID == id);
        }

        public override ISAPICard GetItemById(int id)
        {
            return ((IDataContext)UnitOfWork).GetTable<Card>().FirstOrDefault(x => x.RecordID == id);
        }
    }
}
