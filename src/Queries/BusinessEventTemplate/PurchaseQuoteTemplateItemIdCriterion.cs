/*
 * Matches purchase quote templates with an item line whose ItemId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class PurchaseQuoteTemplateItemIdCriterion : InvocationCriterion<PurchaseQuoteTemplate>, IPurchaseQuoteTemplateCriterion
    {
        public PurchaseQuoteTemplateItemIdCriterion(int id)
        {
            // OfType removes the lines that are not item lines, so a quote with only financial
            // lines never matches any item id.
            this._expression = c => c.PurchaseQuoteLineTemplate.OfType<PurchaseQuoteItemLineTemplate>().Any<PurchaseQuoteItemLineTemplate>(l => l.ItemId == id);
        }
    }
}
