/*
 * Matches cash payment templates where any line carries the given tax code id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class CashPaymentTemplateTaxCodeIdCriterion : InvocationCriterion<CashPaymentEventTemplate>, ICashPaymentEventTemplateCriterion
    {
        public CashPaymentTemplateTaxCodeIdCriterion(int id)
        {
            // One matching line is enough, and the other lines may hold other tax codes. An empty
            // line collection yields no match.
            this._expression = c => c.BusinessEventLineTemplate.Any<CashPaymentEventLineTemplateBase>(l => l.TaxCodeId == id);
        }
    }
}
