/*
 * Purchase quote template with read-only totals, credit terms, the intended document action and a
 * list of line templates.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IPurchaseQuoteTemplate : IBusinessObject
    {
        IAmount Amount { get; }
        decimal? AmountForeign { get; }
        IAmount EffectiveTaxAmount { get; }
        ITerm CreditTerms { get; }
        DocumentAction DocumentActionIntended { get; set; }
        /// <summary>
        /// Get-only list that holds lines of any purchase quote template kind and is changed in
        /// place.
        /// </summary>
        IList<IPurchaseQuoteLineTemplateBase> Lines { get; }
        bool TaxInclusiveAmounts { get; set; }
    }
}
