/*
 * Purchase order header line: the purchase order line base plus the API header line contract,
 * nothing added.
 */
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPIPurchaseOrderHeaderLineTemplate : ISAPIPurchaseOrderLineTemplateBase, IPurchaseOrderHeaderLineTemplate
    {
    }
}
