/*
 * Fetches sale quote templates by record ID and leaves all other work to the generic base. The
 * lookup returns null for an unknown ID and throws when two rows share the ID.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class SaleQuoteTemplateManager : BusinessObjectManager<ISAPISaleQuoteTemplate, SaleQuoteTemplate>, ISaleQuoteTemplateManager
    {
        public SaleQuoteTemplateManager(IUnitOfWork dc) : base(dc) { }

        public override ISAPISaleQuoteTemplate GetItemById(int id)
        {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
    }
}
