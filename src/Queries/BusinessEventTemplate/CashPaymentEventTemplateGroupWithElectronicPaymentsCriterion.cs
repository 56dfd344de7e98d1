/*
 * Selects cash payment event templates whose properties include a boolean one named
 * GroupWithElectronicPayments that holds true; the test is kept in the inherited _expression.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class CashPaymentEventTemplateGroupWithElectronicPaymentsCriterion : InvocationCriterion<CashPaymentEventTemplate>, Services.API.Queries.BusinessEventTemplate.ICashPaymentEventTemplateCriterion
    {
        private const string GROUP_WITH_ELECTRONIC_PAYMENTS_PROPERTY_KEY = "GroupWithElectronicPayments";

        public CashPaymentEventTemplateGroupWithElectronicPaymentsCriterion()
        {
            // The type test precedes the cast, so && short-circuits and the cast runs only on
            // boolean properties; a template whose flag is false, absent or of another property
            // type is not matched.
            _expression =
                c => c.EventTemplateProperty.Any(t => t.Name == GROUP_WITH_ELECTRONIC_PAYMENTS_PROPERTY_KEY
                                                    && t is EventTemplatePropertyBool
                                                    && ((EventTemplatePropertyBool)t).ValueBool);
        }
    }
}
