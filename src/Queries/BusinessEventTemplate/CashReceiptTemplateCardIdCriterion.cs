/*
 * Matches cash receipt templates by comparing the template's own CardId with the id passed to the
 * constructor.
 */
using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class CashReceiptTemplateCardIdCriterion : InvocationCriterion<CashReceiptEventTemplate>, ICashReceiptEventTemplateCriterion
    {
        public CashReceiptTemplateCardIdCriterion(int id)
        {
            // Only the header field is tested, and each instance holds the one id captured by the
            // lambda.
            this._expression = c => c.CardId == id;
        }
    }
}
