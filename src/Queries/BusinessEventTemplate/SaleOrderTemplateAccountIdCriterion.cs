/*
 * Matches sale order templates with a financial line whose AccountId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class SaleOrderTemplateAccountIdCriterion : InvocationCriterion<SaleOrderTemplate>, ISaleOrderTemplateCriterion
    {
        public SaleOrderTemplateAccountIdCriterion(int id)
        {
            // OfType drops lines that are not financial lines, so an order made up only of item
            // lines never matches.
            this._expression = c => c.SaleOrderLineTemplate.OfType<SaleOrderFinancialLineTemplate>().Any<SaleOrderFinancialLineTemplate>(l => l.AccountId == id);
        }
    }
}
