/*
 * Matches cash receipt templates with at least one line whose JobId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class CashReceiptTemplateJobIdCriterion : InvocationCriterion<CashReceiptEventTemplate>, ICashReceiptEventTemplateCriterion
    {
        public CashReceiptTemplateJobIdCriterion(int id)
        {
            // A template whose lines carry jobs 2 and 9 matches id 9 but not 4. With no lines it
            // never matches.
            this._expression = c => c.BusinessEventLineTemplate.Any<CashReceiptEventLineTemplateBase>(l => l.JobId == id);
        }
    }
}
