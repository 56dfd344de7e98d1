/*
 * Fixes the purchase quote line template base manager to the plain line template types, adding
 * only a constructor that forwards the unit of work.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class PurchaseQuoteLineTemplateManager : PurchaseQuoteLineTemplateBaseManager<ISAPIPurchaseQuoteLineTemplate, PurchaseQuoteLineTemplate>, IPurchaseQuoteLineTemplateManager
    {
		public PurchaseQuoteLineTemplateManager(IUnitOfWork dc)
			: base(dc)
        {            
        }
    }
}
