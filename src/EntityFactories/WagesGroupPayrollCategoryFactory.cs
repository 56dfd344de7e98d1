/*
 * Creates wages group payroll categories through AggregateFactory after registering the category
 * interface once. Duplication returns the original's Clone with no further steps.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class WagesGroupPayrollCategoryFactory : AggregateFactory<ISAPIWagesGroupPayrollCategory, WagesGroupPayrollCategory>, IWagesGroupPayrollCategoryFactory
    {
        static WagesGroupPayrollCategoryFactory()
        {
            RegisterType(typeof(IWagesGroupPayrollCategory), typeof(WagesGroupPayrollCategory));
        }

        public WagesGroupPayrollCategoryFactory(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// Unlike the hourly group factory, this returns the clone directly and does not call
        /// SetUidAndTimestamps. The copy holds exactly what Clone produces, and the original must
        /// not be null.
        /// </summary>
        public override ISAPIWagesGroupPayrollCategory DuplicateItem(ISAPIWagesGroupPayrollCategory original)
        {
            return original.Clone();
        }
    }
}
