/*
 * Matches general accounting templates that have at least one line whose JobId equals the given
 * id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class GeneralAccountingTemplateJobIdCriterion : InvocationCriterion<GeneralAccountingEventTemplate>, IGeneralAccountingTemplateCriterion
    {
        public GeneralAccountingTemplateJobIdCriterion(int id)
        {
            // There is no OfType filter here, so every line is checked. An empty line collection
            // never matches.
            this._expression = c => c.BusinessEventLineTemplate.Any<GeneralAccountingEventLineTemplate>(l => l.JobId == id);
        }
    }
}
