/*
 * Matches sale quote templates with a financial line whose AccountId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class SaleQuoteTemplateAccountIdCriterion : InvocationCriterion<SaleQuoteTemplate>, ISaleQuoteTemplateCriterion
    {
        public SaleQuoteTemplateAccountIdCriterion(int id)
        {
            // OfType narrows the quote lines to financial ones, and one matching line is enough
            // for the whole quote.
            this._expression = c => c.SaleQuoteLineTemplate.OfType<SaleQuoteFinancialLineTemplate>().Any<SaleQuoteFinancialLineTemplate>(l => l.AccountId == id);
        }
    }
}
