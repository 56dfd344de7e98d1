/*
 * Selects cash receipt event templates whose properties include a boolean one named
 * GroupWithUndepositedFunds that holds true; the test is kept in the inherited _expression.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class CashReceiptEventTemplateGroupWithUndepositedFundsCriterion : InvocationCriterion<CashReceiptEventTemplate>, Services.API.Queries.BusinessEventTemplate.ICashReceiptEventTemplateCriterion
    {
        private const string GROUP_WITH_UNDEPOSITED_FUNDS_PROPERTY_KEY = "GroupWithUndepositedFunds";

        public CashReceiptEventTemplateGroupWithUndepositedFundsCriterion()
        {
            // Checking the type before casting means only boolean properties are cast; a template
            // whose flag is false, missing or stored as another property type is left out.
            _expression =
                c => c.EventTemplateProperty.Any(t => t.Name == GROUP_WITH_UNDEPOSITED_FUNDS_PROPERTY_KEY
                                                    && t is EventTemplatePropertyBool
                                                    && ((EventTemplatePropertyBool)t).ValueBool);
        }
    }
}
