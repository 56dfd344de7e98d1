/*
 * Matches purchase order templates with a financial line whose AccountId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class PurchaseOrderTemplateAccountIdCriterion : InvocationCriterion<PurchaseOrderTemplate>, IPurchaseOrderTemplateCriterion
    {
        public PurchaseOrderTemplateAccountIdCriterion(int id)
        {
            // OfType first drops lines that are not financial lines, so only financial lines
            // count. An order holding none of them never matches by account.
            this._expression = c => c.PurchaseOrderLineTemplate.OfType<PurchaseOrderFinancialLineTemplate>().Any<PurchaseOrderFinancialLineTemplate>(l => l.AccountId == id);
        }
    }
}
