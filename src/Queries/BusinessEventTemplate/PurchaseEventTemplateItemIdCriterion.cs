/*
 * Matches purchase templates with an item line whose ItemId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class PurchaseEventTemplateItemIdCriterion : InvocationCriterion<PurchaseEventTemplate>, IPurchaseEventTemplateCriterion
    {
        public PurchaseEventTemplateItemIdCriterion(int id)
        {
            // OfType drops every line that is not an item line first, so a template holding only
            // other line kinds never matches.
            this._expression = c => c.BusinessEventLineTemplate.OfType<PurchaseEventItemLineTemplate>().Any<PurchaseEventItemLineTemplate>(l => l.ItemId == id);
        }
    }
}
