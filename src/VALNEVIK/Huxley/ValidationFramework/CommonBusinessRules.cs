using System.Linq;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.ValidationFramework
{
    /// <summary>
    /// Rule tests shared by several managers.
    /// </summary>
    public static class CommonBusinessRules
    {
        /// <summary>
        /// The account id held in the rule's property must name an account of the company file.
        /// A blank id passes: rules of their own decide whether blank is allowed.
        /// </summary>
        public static bool AccountIdExists(object businessObject, BusinessRuleArgs e)
        {
            var property = businessObject.GetType().GetProperty(e.Rule.PropertyName);
            var accountId = property == null ? null : property.GetValue(businessObject, null) as int?;
            if (accountId == null)
            {
                return true;
            }

            var uow = (IUnitOfWork)e.DataSession;
            if (!uow.GetTable<Account>().Any(a => a.RecordID == accountId.Value))
            {
                e.Result.Code = ValidationCodes.AccountDoesNotExist;
                return false;
            }

            return true;
        }
    }
}
