/*
 * Fixes the purchase quote line template base manager to the financial line template types, so the
 * lookup and casts there work on them; the constructor only forwards the unit of work.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class PurchaseQuoteFinancialLineTemplateManager : PurchaseQuoteLineTemplateBaseManager<ISAPIPurchaseQuoteFinancialLineTemplate, PurchaseQuoteFinancialLineTemplate>, IPurchaseQuoteFinancialLineTemplateManager
    {
	    public PurchaseQuoteFinancialLineTemplateManager(IUnitOfWork dc)
			: base(dc)
        {            
        }
    }
}
