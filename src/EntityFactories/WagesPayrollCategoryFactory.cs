/*
 * Builds wages payroll categories with their starting values. GetNewItem and GetNewHourlyWagesItem
 * set the same description, pay rate source, multiplier, fixed hourly rate and auto-adjust flag,
 * and differ only in wage type: Salary for the first, Hourly for the second. The static
 * constructor registers the category interface against WagesPayrollCategory with
 * AggregateFactoryBase.
 */
using System;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.Core;
using VALNEVIK.Huxley.API.Enums.Payroll;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class WagesPayrollCategoryFactory : AggregateFactory<ISAPIWagesPayrollCategory, WagesPayrollCategory>, IWagesPayrollCategoryFactory
    {
        public WagesPayrollCategoryFactory(IProductProfile profile) : base(profile)
        {
        }
        
        /// <summary>
        /// Runs once, on first use of this class, so the registration exists only after the factory
        /// has been touched.
        /// </summary>
        static WagesPayrollCategoryFactory()
        {
            AggregateFactoryBase.RegisterType(typeof(IWagesPayrollCategory), typeof(WagesPayrollCategory));
        }
        
        public override ISAPIWagesPayrollCategory GetNewItem()
        {
            // The object is built directly, not through the base, and each setter is reached
            // through a cast to IWagesPayrollCategory. The description comes from
            // Languages.NewWagesCategoryDescription, PayRate is UseCategoryRate with a multiplier
            // of 1.0, the fixed hourly rate is 0.0 and AutoAdjustBase is off.
            ISAPIWagesPayrollCategory wagespayrollcategory = new WagesPayrollCategory() as ISAPIWagesPayrollCategory;
            ((IWagesPayrollCategory)wagespayrollcategory).Description = Languages.NewWagesCategoryDescription;
((IWagesPayrollCategory)wagespayrollcategory).PayRate = VALNEVIK.Huxley.API.Enums.Payroll.HourlyWagesPayRate.UseCategoryRate;
((IWagesPayrollCategory)wagespayrollcategory).PayRateMultiplier = 1.0m;
((IWagesPayrollCategory)wagespayrollcategory).FixedHourlyPayRate = 0.0m;
((IWagesPayrollCategory)wagespayrollcategory).AutoAdjustBase = false;
((IWagesPayrollCategory)wagespayrollcategory).WageType = VALNEVIK.Huxley.API.Enums.Payroll.WagePayrollCategoryType.Salary;/// initialise values
            // The category returned here has wage type Salary; GetNewHourlyWagesItem gives the
            // hourly form.
            return wagespayrollcategory;
        }
        
        public override ISAPIWagesPayrollCategory DuplicateItem(ISAPIWagesPayrollCategory original)
        {
            throw new NotImplementedException("static HourlyWagesPayrollCategory.DuplicateItem not implemented");
        }
        
        /// <summary>
        /// Uses the same starting values as GetNewItem except WageType, which is Hourly. A change
        /// to the shared defaults has to be made in both methods to keep the two forms alike.
        /// </summary>
        public ISAPIWagesPayrollCategory GetNewHourlyWagesItem()
        {/// initialise values

    // Built directly and set field by field through casts to IWagesPayrollCategory, just as in
    // GetNewItem.
    ISAPIWagesPayrollCategory wagespayrollcategory = new WagesPayrollCategory() as ISAPIWagesPayrollCategory;
    ((IWagesPayrollCategory)wagespayrollcategory).Description = Languages.NewWagesCategoryDescription;
((IWagesPayrollCategory)wagespayrollcategory).PayRate = VALNEVIK.Huxley.API.Enums.Payroll.HourlyWagesPayRate.UseCategoryRate;
((IWagesPayrollCategory)wagespayrollcategory).PayRateMultiplier = 1.0m;
((IWagesPayrollCategory)wagespayrollcategory).FixedHourlyPayRate = 0.0m;
((IWagesPayrollCategory)wagespayrollcategory).AutoAdjustBase = false;
((IWagesPayrollCategory)wagespayrollcategory).WageType = VALNEVIK.Huxley.API.Enums.Payroll.WagePayrollCategoryType.Hourly;return wagespayrollcategory;
        }
    }
}
