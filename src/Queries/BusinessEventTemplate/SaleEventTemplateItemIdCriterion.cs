/*
 * Matches sale templates with an item line whose ItemId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class SaleEventTemplateItemIdCriterion : InvocationCriterion<SaleEventTemplate>, ISaleEventTemplateCriterion
    {
        public SaleEventTemplateItemIdCriterion(int id)
        {
            // OfType keeps only item lines before the comparison, so other line kinds can neither
            // match nor fail the test.
            this._expression = c => c.BusinessEventLineTemplate.OfType<SaleEventItemLineTemplate>().Any<SaleEventItemLineTemplate>(l => l.ItemId == id);
        }
    }
}
