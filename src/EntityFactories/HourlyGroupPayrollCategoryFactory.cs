/*
 * Creates hourly group payroll categories through AggregateFactory after registering the category
 * interface once. Duplication clones the original and then runs the base's SetUidAndTimestamps on
 * the clone.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class HourlyGroupPayrollCategoryFactory : AggregateFactory<ISAPIHourlyGroupPayrollCategory, HourlyGroupPayrollCategory>, IHourlyGroupPayrollCategoryFactory
    {
        static HourlyGroupPayrollCategoryFactory()
        {
            RegisterType(typeof(IHourlyGroupPayrollCategory), typeof(HourlyGroupPayrollCategory));
        }

        public HourlyGroupPayrollCategoryFactory(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// Requires a non-null original, since Clone is called on it directly.
        /// </summary>
        public override ISAPIHourlyGroupPayrollCategory DuplicateItem(ISAPIHourlyGroupPayrollCategory original)
        {
            var item = original.Clone();

            // Only the clone is passed in, so whatever SetUidAndTimestamps assigns changes the
            // copy and leaves the original as it was.
            AggregateFactory<ISAPIHourlyGroupPayrollCategory, HourlyGroupPayrollCategory>.SetUidAndTimestamps(item);
			
            return item;
        }
    }
}
