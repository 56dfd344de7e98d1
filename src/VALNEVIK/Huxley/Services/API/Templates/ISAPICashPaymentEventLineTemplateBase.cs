/*
 * Shared base for cash payment line templates, combining the API and service-layer line contracts
 * with ICloneable over its own type and a nullable tax code id.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPICashPaymentEventLineTemplateBase : ICashPaymentEventLineTemplateBase, ISAPIBusinessEventLineTemplate, ICloneable<ISAPICashPaymentEventLineTemplateBase>
    {
        int? TaxCodeId { get; set; }
    }
}
