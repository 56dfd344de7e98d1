/*
 * Purchase event template on the base transfer event template plus shipping, exposing read-only
 * credit terms and a line list, with settable address, comment and nullable shipping method id.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.Services.API.Validation;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPIPurchaseEventTemplate : ISAPIBaseTransferEventTemplate, IShipping
    {
        ITerm CreditTerms { get; }

        IList<IPurchaseEventLineTemplateBase> Lines { get; }

        string Address { get; set; }

        string Comment { get; set; }

        int? ShippingMethodId { get; set; }
    }
}
