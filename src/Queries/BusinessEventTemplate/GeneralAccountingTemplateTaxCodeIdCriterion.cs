/*
 * Matches general accounting templates that have a line whose TaxCodeId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class GeneralAccountingTemplateTaxCodeIdCriterion : InvocationCriterion<GeneralAccountingEventTemplate>, IGeneralAccountingTemplateCriterion
    {
        public GeneralAccountingTemplateTaxCodeIdCriterion(int id)
        {
            // Duplicates still give one yes or no per template: lines with tax codes 1, 1 and 4
            // match ids 1 and 4 only.
            this._expression = c => c.BusinessEventLineTemplate.Any<GeneralAccountingEventLineTemplate>(l => l.TaxCodeId == id);
        }
    }
}
