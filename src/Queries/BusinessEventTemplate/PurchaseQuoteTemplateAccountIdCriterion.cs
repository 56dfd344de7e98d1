/*
 * Matches purchase quote templates with a financial line whose AccountId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class PurchaseQuoteTemplateAccountIdCriterion : InvocationCriterion<PurchaseQuoteTemplate>, IPurchaseQuoteTemplateCriterion
    {
        public PurchaseQuoteTemplateAccountIdCriterion(int id)
        {
            // OfType narrows the quote lines to financial ones first, so a quote with financial
            // lines on accounts 3 and 5 matches id 3 or 5.
            this._expression = c => c.PurchaseQuoteLineTemplate.OfType<PurchaseQuoteFinancialLineTemplate>().Any<PurchaseQuoteFinancialLineTemplate>(l => l.AccountId == id);
        }
    }
}
