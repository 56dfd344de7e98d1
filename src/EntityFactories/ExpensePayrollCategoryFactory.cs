/*
 * Creates new employer expense payroll categories with every rate, amount, limit and threshold at
 * zero, no limit and pay-period bases, building the object directly instead of through the base
 * GetNewItem.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Enums.Payroll;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class ExpensePayrollCategoryFactory : AggregateFactory<ISAPIExpensePayrollCategory, ExpensePayrollCategory>, IExpensePayrollCategoryFactory
	{
		public ExpensePayrollCategoryFactory(IProductProfile profile) : base(profile)
		{
		}

		static ExpensePayrollCategoryFactory()
		{
			RegisterType(typeof(IExpensePayrollCategory), typeof(ExpensePayrollCategory));
		}

		/// <summary>
		/// Unlike a new entitlement category, an expense category starts with PrintOnPayAdvice
		/// false. LimitType is NoLimit, and the limit percentage and amount are still set to zero
		/// beside it; enum values are stored as their integers.
		/// </summary>
		public override ISAPIExpensePayrollCategory GetNewItem()
		{
			var item = new ExpensePayrollCategory();

			item.Description = Languages.NewEmployerExpenseDescription;
			item.PrintOnPayAdvice = false;
			item.CalculationBasisPercentage = 0;
			item.CalculationBasisAmount = 0m;
			item.CalculationBasisPeriod = (int)ExpenseCalculationBasisPeriod.PayPeriod;
			item.LimitType = (int)PayrollCategoryLimit.NoLimit;
			item.LimitPercentage = 0;
			item.LimitAmount = 0m;
			item.LimitBasisPeriod = (int)PayrollLimitBasisPeriod.PayPeriod;
			item.Threshold = 0m;

			return item;
		}
	}
}
