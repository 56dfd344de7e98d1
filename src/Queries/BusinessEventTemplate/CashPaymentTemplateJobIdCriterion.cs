/*
 * Matches cash payment templates that have at least one line whose JobId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class CashPaymentTemplateJobIdCriterion : InvocationCriterion<CashPaymentEventTemplate>, ICashPaymentEventTemplateCriterion
    {
        public CashPaymentTemplateJobIdCriterion(int id)
        {
            // Any looks across all lines, so a template with no lines never matches. Lines
            // carrying jobs 3 and 7 match id 7 but not 5.
            this._expression = c => c.BusinessEventLineTemplate.Any<CashPaymentEventLineTemplateBase>(l => l.JobId == id);
        }
    }
}
