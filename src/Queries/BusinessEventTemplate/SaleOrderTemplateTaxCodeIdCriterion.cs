/*
 * Matches sale order templates with a financial line whose TaxCodeId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class SaleOrderTemplateTaxCodeIdCriterion : InvocationCriterion<SaleOrderTemplate>, ISaleOrderTemplateCriterion
    {
        public SaleOrderTemplateTaxCodeIdCriterion(int id)
        {
            // Tax codes are read only from financial lines, so an empty order, or one holding only
            // other line kinds, never matches.
            this._expression = c => c.SaleOrderLineTemplate.OfType<SaleOrderFinancialLineTemplate>().Any<SaleOrderFinancialLineTemplate>(l => l.TaxCodeId == id);
        }
    }
}
