/*
 * Creates entitlement payroll categories, either as new items with fixed defaults or as copies of
 * an existing category. GetNewItem builds the object itself instead of calling the base version,
 * and DuplicateItem clones and then passes the copy through SetUidAndTimestamps.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Enums.Payroll;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class EntitlementPayrollCategoryFactory : AggregateFactory<ISAPIEntitlementPayrollCategory, EntitlementPayrollCategory>,
	                                                   IEntitlementPayrollCategoryFactory
	{
		public EntitlementPayrollCategoryFactory(IProductProfile profile) : base(profile)
		{
		}

		static EntitlementPayrollCategoryFactory()
		{
			RegisterType(typeof(IEntitlementPayrollCategory), typeof(EntitlementPayrollCategory));
		}

		/// <summary>
		/// Defaults to a percentage basis at 0 percent, with 0.000 hours and a pay-period period,
		/// printed on the pay advice and carried over at year end. Enum values are stored as their
		/// integers.
		/// </summary>
		public override ISAPIEntitlementPayrollCategory GetNewItem()
		{
			var item = new EntitlementPayrollCategory();
			item.Description = Languages.NewEntitlementDescription;
			item.CalculationBasis = (int)EntitlementCalculationBasis.Percentage;
			item.CalculationBasisPercentage = 0;
			item.CalculationBasisHours = 0.000m;
			item.CalculationBasisPeriod = (int)PayrollLimitBasisPeriod.PayPeriod;
			item.PrintOnPayAdvice = true;
			item.EndYearCarryOverEntitlement = true;

			return item;
		}

		/// <summary>
		/// SetUidAndTimestamps is called on the clone, not on original, so only the returned copy
		/// is changed by it.
		/// </summary>
		public override ISAPIEntitlementPayrollCategory DuplicateItem(ISAPIEntitlementPayrollCategory original)
		{
			var item = original.Clone();

			
			SetUidAndTimestamps(item);

			return item;
		} 
	}
}
