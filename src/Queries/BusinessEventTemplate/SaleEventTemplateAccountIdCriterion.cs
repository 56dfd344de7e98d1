/*
 * Matches sale templates with at least one line whose AccountId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class SaleEventTemplateAccountIdCriterion : InvocationCriterion<SaleEventTemplate>, ISaleEventTemplateCriterion
    {
        public SaleEventTemplateAccountIdCriterion(int id)
        {
            // All lines are checked through the sale line base type, with no subtype filter, and
            // an empty collection never matches.
            this._expression = c => c.BusinessEventLineTemplate.Any<SaleEventLineTemplateBase>(l => l.AccountId == id);
        }
    }
}
