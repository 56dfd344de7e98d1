/*
 * Manages sale quote financial line templates. It inherits lookup and the base-typed insert,
 * update and delete from the sale quote line template base.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities;

public class SaleQuoteFinancialLineTemplateManager :
    SaleQuoteLineTemplateBaseManager<ISAPISaleQuoteFinancialLineTemplate, SaleQuoteFinancialLineTemplate>, ISaleQuoteFinancialLineTemplateManager
{
    public SaleQuoteFinancialLineTemplateManager(IUnitOfWork dc) : base(dc)
    {
    }
}
