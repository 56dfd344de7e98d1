/*
 * Matches sale order templates with a financial line whose JobId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class SaleOrderTemplateJobIdCriterion : InvocationCriterion<SaleOrderTemplate>, ISaleOrderTemplateCriterion
    {
        public SaleOrderTemplateJobIdCriterion(int id)
        {
            // Only financial lines are searched, so an order with financial lines on jobs 2 and 3
            // matches id 2 or 3.
            this._expression = c => c.SaleOrderLineTemplate.OfType<SaleOrderFinancialLineTemplate>().Any<SaleOrderFinancialLineTemplate>(l => l.JobId == id);
        }
    }
}
