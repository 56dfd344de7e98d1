/*
 * Business event template with a string-keyed dictionary of typed property values and a flag for
 * tax-inclusive amounts.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IBusinessEventTemplate : IBusinessObject
    {
        IDictionary<string, PropertyObject> Properties { get; }
        bool TaxInclusiveAmounts { get; set; }
    }
}
