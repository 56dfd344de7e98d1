/*
 * Manages item activity rows with the generic business-object manager, overriding only the lookup
 * by record id.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Linq;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class ItemActivityManager : BusinessObjectManager<ISAPIItemActivity, ItemActivity>, IItemActivityManager
    {
        public ItemActivityManager(IUnitOfWork uow) : base(uow) { }

        public override ISAPIItemActivity GetItemById(int id)
        {
            // Returns null for an unknown id and throws if the id matches several rows.
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
    }
}
