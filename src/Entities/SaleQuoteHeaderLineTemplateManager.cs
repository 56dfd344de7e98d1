/*
 * Manages sale quote header line templates. It takes every operation from the sale quote line
 * template base, typed to the header interface and entity.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities;

public class SaleQuoteHeaderLineTemplateManager
    : SaleQuoteLineTemplateBaseManager<ISAPISaleQuoteHeaderLineTemplate, SaleQuoteHeaderLineTemplate>, ISaleQuoteHeaderLineTemplateManager
{
    public SaleQuoteHeaderLineTemplateManager(IUnitOfWork dc) : base(dc)
    {
    }
}
