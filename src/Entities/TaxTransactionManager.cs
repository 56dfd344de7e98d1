/*
 * Fetches tax transactions by record ID and leaves all other work to the generic base. The lookup
 * returns null when nothing matches and throws if the ID is duplicated.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class TaxTransactionManager : BusinessObjectManager<ISAPITaxTransaction, TaxTransaction>, ITaxTransactionManager
    {
        public TaxTransactionManager(IUnitOfWork dataContext) : base(dataContext) { }

        public override ISAPITaxTransaction GetItemById(int id)
        {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
    }
}
