/*
 * Matches sale order templates with an item line whose ItemId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class SaleOrderTemplateItemIdCriterion : InvocationCriterion<SaleOrderTemplate>, ISaleOrderTemplateCriterion
    {
        public SaleOrderTemplateItemIdCriterion(int id)
        {
            // OfType filters out lines of other types before Any compares ItemId, and an empty
            // order never matches.
            this._expression = c => c.SaleOrderLineTemplate.OfType<SaleOrderItemLineTemplate>().Any<SaleOrderItemLineTemplate>(l => l.ItemId == id);
        }
    }
}
