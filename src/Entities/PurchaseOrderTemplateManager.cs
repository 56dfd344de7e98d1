/*
 * Finds purchase order templates by record ID, with the table and the other operations coming from
 * the generic business object manager.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class PurchaseOrderTemplateManager : BusinessObjectManager<ISAPIPurchaseOrderTemplate, PurchaseOrderTemplate>, IPurchaseOrderTemplateManager
    {
		public PurchaseOrderTemplateManager(IUnitOfWork dc)
			: base(dc)
        {            
        }

        public override ISAPIPurchaseOrderTemplate GetItemById(int id)
        {
            // SingleOrDefault returns null when no row has this ID and throws if more than one row
            // shares it.
            return this.Table.SingleOrDefault(x => x.RecordID == id);
        }

    }
}
