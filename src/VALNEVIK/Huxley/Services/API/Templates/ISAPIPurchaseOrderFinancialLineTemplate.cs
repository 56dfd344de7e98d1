/*
 * Purchase order financial line template: the purchase order line base joined with the API
 * financial line contract.
 */
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPIPurchaseOrderFinancialLineTemplate : ISAPIPurchaseOrderLineTemplateBase, IPurchaseOrderFinancialLineTemplate
    {
    }
}
