/*
 * Purchase order template as an aggregate root: get-only credit terms and line list, plus a
 * settable flag for tax-inclusive amounts; lines are typed as the API line base.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPIPurchaseOrderTemplate : IAggregateRoot, IPurchaseOrderTemplate
    {
        ITerm CreditTerms { get; }

        IList<IPurchaseOrderLineTemplateBase> Lines { get; }

        bool TaxInclusiveAmounts { get; set; }
    }
}
