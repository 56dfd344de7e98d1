/*
 * Matches purchase templates with at least one line whose AccountId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class PurchaseEventTemplateAccountIdCriterion : InvocationCriterion<PurchaseEventTemplate>, IPurchaseEventTemplateCriterion
    {
        public PurchaseEventTemplateAccountIdCriterion(int id)
        {
            // All lines, whatever their subtype, are tested through the shared line base type, and
            // no lines means no match.
            this._expression = c => c.BusinessEventLineTemplate.Any<PurchaseEventLineTemplateBase>(l => l.AccountId == id);
        }
    }
}
