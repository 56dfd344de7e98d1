/*
 * Fixes the purchase order line template base manager to the subtotal line template types; its
 * only code is a constructor handing the unit of work to that base.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class PurchaseOrderSubTotalLineTemplateManager : PurchaseOrderLineTemplateBaseManager<ISAPIPurchaseOrderSubTotalLineTemplate, PurchaseOrderSubTotalLineTemplate>, IPurchaseOrderSubTotalLineTemplateManager
    {
	    public PurchaseOrderSubTotalLineTemplateManager(IUnitOfWork dc)
			: base(dc)
        {            
        }
    }
}
