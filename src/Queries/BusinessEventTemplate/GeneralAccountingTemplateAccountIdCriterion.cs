/*
 * Matches general accounting templates that have at least one line whose AccountId equals the
 * given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class GeneralAccountingTemplateAccountIdCriterion : InvocationCriterion<GeneralAccountingEventTemplate>, IGeneralAccountingTemplateCriterion
    {
        public GeneralAccountingTemplateAccountIdCriterion(int id)
        {
            // All lines are tested with no subtype filter, so a template with accounts 100 and 200
            // on its lines matches either id.
            this._expression = c => c.BusinessEventLineTemplate.Any<GeneralAccountingEventLineTemplate>(l => l.AccountId == id);
        }
    }
}
