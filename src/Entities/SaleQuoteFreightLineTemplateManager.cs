/*
 * Manages sale quote freight line templates. All behaviour is inherited from the sale quote line
 * template base, bound to the freight interface and entity.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities;

public class SaleQuoteFreightLineTemplateManager
    : SaleQuoteLineTemplateBaseManager<ISAPISaleQuoteFreightLineTemplate, SaleQuoteFreightLineTemplate>, ISaleQuoteFreightLineTemplateManager
{
    public SaleQuoteFreightLineTemplateManager(IUnitOfWork dc) : base(dc)
    {
    }
}
