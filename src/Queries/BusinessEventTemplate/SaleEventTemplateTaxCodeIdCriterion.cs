/*
 * Matches sale templates where any line carries the given tax code id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class SaleEventTemplateTaxCodeIdCriterion : InvocationCriterion<SaleEventTemplate>, ISaleEventTemplateCriterion
    {
        public SaleEventTemplateTaxCodeIdCriterion(int id)
        {
            // Every line is tested through the base type, so the line's subtype makes no
            // difference and one hit is enough.
            this._expression = c => c.BusinessEventLineTemplate.Any<SaleEventLineTemplateBase>(l => l.TaxCodeId == id);
        }
    }
}
