/*
 * Matches sale quote templates with an item line whose ItemId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class SaleQuoteTemplateItemIdCriterion : InvocationCriterion<SaleQuoteTemplate>, ISaleQuoteTemplateCriterion
    {
        public SaleQuoteTemplateItemIdCriterion(int id)
        {
            // OfType keeps only item lines, so a quote holding only financial lines never matches.
            this._expression = c => c.SaleQuoteLineTemplate.OfType<SaleQuoteItemLineTemplate>().Any<SaleQuoteItemLineTemplate>(l => l.ItemId == id);
        }
    }
}
