/*
 * Matches purchase order templates with a financial line whose JobId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class PurchaseOrderTemplateJobIdCriterion : InvocationCriterion<PurchaseOrderTemplate>, IPurchaseOrderTemplateCriterion
    {
        public PurchaseOrderTemplateJobIdCriterion(int id)
        {
            // OfType skips lines of other types, so they never cause a match here.
            this._expression = c => c.PurchaseOrderLineTemplate.OfType<PurchaseOrderFinancialLineTemplate>().Any<PurchaseOrderFinancialLineTemplate>(l => l.JobId == id);
        }
    }
}
