/*
 * Manages sale order time billing line templates. The shared sale order line template base
 * supplies every operation, typed here to the time billing interface and entity.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities;

public class SaleOrderTimeBillingLineTemplateManager :
    SaleOrderLineTemplateBaseManager<ISAPISaleOrderTimeBillingLineTemplate, SaleOrderTimeBillingLineTemplate>, ISaleOrderTimeBillingLineTemplateManager
{
    public SaleOrderTimeBillingLineTemplateManager(IUnitOfWork dc) : base(dc)
    {
    }
}
