/*
 * Finds purchase quote templates by record ID on top of the generic business object manager, which
 * supplies the table.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class PurchaseQuoteTemplateManager : BusinessObjectManager<ISAPIPurchaseQuoteTemplate, PurchaseQuoteTemplate>, IPurchaseQuoteTemplateManager
    {
        public PurchaseQuoteTemplateManager(IUnitOfWork dc)
			: base(dc)
        {            
        }

        public override ISAPIPurchaseQuoteTemplate GetItemById(int id)
        {
            // SingleOrDefault returns null when nothing matches and throws if several rows share
            // the ID.
            return this.Table.SingleOrDefault(x => x.RecordID == id);
        }

    }
}
