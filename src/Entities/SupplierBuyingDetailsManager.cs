/*
 * Fetches supplier buying details by record ID and leaves all other work to the generic base. The
 * lookup returns null when nothing matches and throws if the ID is duplicated.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class SupplierBuyingDetailsManager : BusinessObjectManager<ISAPISupplierBuyingDetails, SupplierBuyingDetails>, ISupplierBuyingDetailsManager
    {
        public SupplierBuyingDetailsManager(IUnitOfWork dc) : base(dc) { }

        public override ISAPISupplierBuyingDetails GetItemById(int id)
        {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
    }
}
