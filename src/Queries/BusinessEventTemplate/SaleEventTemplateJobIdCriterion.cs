/*
 * Matches sale templates with at least one line whose JobId equals the given id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class SaleEventTemplateJobIdCriterion : InvocationCriterion<SaleEventTemplate>, ISaleEventTemplateCriterion
    {
        public SaleEventTemplateJobIdCriterion(int id)
        {
            // One matching line is enough, so lines with jobs 4 and 6 match id 4 or 6. No lines
            // means no match.
            this._expression = c => c.BusinessEventLineTemplate.Any<SaleEventLineTemplateBase>(l => l.JobId == id);
        }
    }
}
