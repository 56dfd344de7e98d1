/*
 * Service-layer tax transaction that clones itself as this interface. It adds a date, a tax code
 * id and a Duplicate method that returns the same service type.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPITaxTransaction : ICloneable<ISAPITaxTransaction>, ITaxTransaction
    {
        /// <summary>
        /// Getter only, so callers add components to or remove them from this list but cannot swap
        /// in another list.
        /// </summary>
        IList<ISAPITaxTransactionComponent> Component { get; }
        DateTime Date { get; set; }
        ISAPITaxTransaction Duplicate();
        int TaxCodeID { get; set; }
    }
}
