/*
 * Matches purchase templates where any line carries the given tax code id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class PurchaseEventTemplateTaxCodeIdCriterion : InvocationCriterion<PurchaseEventTemplate>, IPurchaseEventTemplateCriterion
    {
        public PurchaseEventTemplateTaxCodeIdCriterion(int id)
        {
            // Every line in the collection is checked through the base type, and an empty
            // collection gives no match.
            this._expression = c => c.BusinessEventLineTemplate.Any<PurchaseEventLineTemplateBase>(l => l.TaxCodeId == id);
        }
    }
}
