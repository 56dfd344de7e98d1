/*
 * Manages sale order subtotal line templates. All lookup, insert, update and delete behaviour
 * comes from the shared sale order line template base, bound here to the subtotal interface and
 * entity.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities;

public class SaleOrderSubTotalLineTemplateManager :
    SaleOrderLineTemplateBaseManager<ISAPISaleOrderSubTotalLineTemplate, SaleOrderSubTotalLineTemplate>, ISaleOrderSubTotalLineTemplateManager
{
    public SaleOrderSubTotalLineTemplateManager(IUnitOfWork dc) : base(dc)
    {
    }
}
