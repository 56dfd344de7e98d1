/*
 * Fixes the purchase quote line template base manager to the freight line template types; only a
 * constructor forwarding the unit of work is added.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class PurchaseQuoteFreightLineTemplateManager : PurchaseQuoteLineTemplateBaseManager<ISAPIPurchaseQuoteFreightLineTemplate, PurchaseQuoteFreightLineTemplate>, IPurchaseQuoteFreightLineTemplateManager
    {
		public PurchaseQuoteFreightLineTemplateManager(IUnitOfWork dc)
			: base(dc)
        {            
        }
    }
}
