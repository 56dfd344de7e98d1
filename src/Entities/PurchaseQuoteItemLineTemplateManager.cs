/*
 * Fixes the purchase quote line template base manager to the item line template types, adding only
 * a constructor that forwards the unit of work.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class PurchaseQuoteItemLineTemplateManager : PurchaseQuoteLineTemplateBaseManager<ISAPIPurchaseQuoteItemLineTemplate, PurchaseQuoteItemLineTemplate>, IPurchaseQuoteItemLineTemplateManager
    {
		public PurchaseQuoteItemLineTemplateManager(IUnitOfWork dc)
			: base(dc)
        {            
        }
    }
}
