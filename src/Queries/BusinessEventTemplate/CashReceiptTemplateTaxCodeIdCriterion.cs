/*
 * Matches cash receipt templates where any line carries the given tax code id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class CashReceiptTemplateTaxCodeIdCriterion : InvocationCriterion<CashReceiptEventTemplate>, ICashReceiptEventTemplateCriterion
    {
        public CashReceiptTemplateTaxCodeIdCriterion(int id)
        {
            // There is no OfType filter, so every line in the collection is checked through the
            // receipt line base type, and one hit is enough.
            this._expression = c => c.BusinessEventLineTemplate.Any<CashReceiptEventLineTemplateBase>(l => l.TaxCodeId == id);
        }
    }
}
