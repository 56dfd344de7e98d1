/*
 * Manages sale quote item line templates. Lookup and the base-typed writes come from the sale
 * quote line template base, bound to item types.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities;

public class SaleQuoteItemLineTemplateManager
    : SaleQuoteLineTemplateBaseManager<ISAPISaleQuoteItemLineTemplate, SaleQuoteItemLineTemplate>, ISaleQuoteItemLineTemplateManager
{
    public SaleQuoteItemLineTemplateManager(IUnitOfWork dc) : base(dc)
    {
    }
}
