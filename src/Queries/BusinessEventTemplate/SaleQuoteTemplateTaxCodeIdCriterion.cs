/*
 * Matches sale quote templates with a financial line whose TaxCodeId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class SaleQuoteTemplateTaxCodeIdCriterion : InvocationCriterion<SaleQuoteTemplate>, ISaleQuoteTemplateCriterion
    {
        public SaleQuoteTemplateTaxCodeIdCriterion(int id)
        {
            // Only financial lines are read, so a quote with financial tax codes 1 and 7 matches
            // id 1 or 7.
            this._expression = c => c.SaleQuoteLineTemplate.OfType<SaleQuoteFinancialLineTemplate>().Any<SaleQuoteFinancialLineTemplate>(l => l.TaxCodeId == id);
        }
    }
}
