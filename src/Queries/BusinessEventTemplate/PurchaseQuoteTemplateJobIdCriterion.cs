/*
 * Matches purchase quote templates with a financial line whose JobId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class PurchaseQuoteTemplateJobIdCriterion : InvocationCriterion<PurchaseQuoteTemplate>, IPurchaseQuoteTemplateCriterion
    {
        public PurchaseQuoteTemplateJobIdCriterion(int id)
        {
            // Only financial lines are tested, so a quote with no lines, or with only other line
            // kinds, yields no match.
            this._expression = c => c.PurchaseQuoteLineTemplate.OfType<PurchaseQuoteFinancialLineTemplate>().Any<PurchaseQuoteFinancialLineTemplate>(l => l.JobId == id);
        }
    }
}
