/*
 * Matches purchase templates with at least one line whose JobId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class PurchaseEventTemplateJobIdCriterion : InvocationCriterion<PurchaseEventTemplate>, IPurchaseEventTemplateCriterion
    {
        public PurchaseEventTemplateJobIdCriterion(int id)
        {
            // Lines are not filtered by subtype, so lines on jobs 5 and 8 match id 5 or 8, never
            // 6.
            this._expression = c => c.BusinessEventLineTemplate.Any<PurchaseEventLineTemplateBase>(l => l.JobId == id);
        }
    }
}
