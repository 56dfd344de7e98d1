/*
 * Matches sale quote templates with a financial line whose JobId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class SaleQuoteTemplateJobIdCriterion : InvocationCriterion<SaleQuoteTemplate>, ISaleQuoteTemplateCriterion
    {
        public SaleQuoteTemplateJobIdCriterion(int id)
        {
            // Lines that are not financial lines are skipped, so they cannot produce a match here,
            // and an empty quote never matches.
            this._expression = c => c.SaleQuoteLineTemplate.OfType<SaleQuoteFinancialLineTemplate>().Any<SaleQuoteFinancialLineTemplate>(l => l.JobId == id);
        }
    }
}
