/*
 * A domain object that pairs a primary and a secondary tax code by id.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ITaxCodePair : IDomainObject
    {
        int PrimaryTaxCodeId { get; set; }
        int SecondaryTaxCodeId { get; set; }
    }
}
