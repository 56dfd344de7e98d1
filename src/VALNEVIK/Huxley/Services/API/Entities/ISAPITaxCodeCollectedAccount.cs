/*
 * Service-layer collected tax account, a business object that refers to its tax code both as an
 * object and as an id.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPITaxCodeCollectedAccount : IBusinessObject
    {
        ITaxCode TaxCode { get; set; }
        int TaxCodeId { get; set; }
    }
}
