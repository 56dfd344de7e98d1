/*
 * Matches purchase order templates with an item line whose ItemId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class PurchaseOrderTemplateItemIdCriterion : InvocationCriterion<PurchaseOrderTemplate>, IPurchaseOrderTemplateCriterion
    {
        public PurchaseOrderTemplateItemIdCriterion(int id)
        {
            // The search runs over PurchaseOrderLineTemplate rather than
            // BusinessEventLineTemplate, and OfType keeps only item lines before Any runs.
            this._expression = c => c.PurchaseOrderLineTemplate.OfType<PurchaseOrderItemLineTemplate>().Any<PurchaseOrderItemLineTemplate>(l => l.ItemId == id);
        }
    }
}
