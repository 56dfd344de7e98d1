/*
 * Matches cash payment templates by comparing the template's own CardId with the id passed to the
 * constructor.
 */
using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class CashPaymentTemplateCardIdCriterion : InvocationCriterion<CashPaymentEventTemplate>, ICashPaymentEventTemplateCriterion
    {
        public CashPaymentTemplateCardIdCriterion(int id)
        {
            // The lambda captures id, so each instance tests one fixed card, and the template's
            // lines play no part.
            this._expression = c => c.CardId == id;
        }
    }
}
