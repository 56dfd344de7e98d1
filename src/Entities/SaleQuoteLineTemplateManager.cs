/*
 * Manages generic sale quote line templates. It inherits lookup, insert, update and delete from
 * the sale quote line template base.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities;

public class SaleQuoteLineTemplateManager : SaleQuoteLineTemplateBaseManager<ISAPISaleQuoteLineTemplate, SaleQuoteLineTemplate>, ISaleQuoteLineTemplateManager
{
    public SaleQuoteLineTemplateManager(IUnitOfWork dc) : base(dc)
    {
    }
}
