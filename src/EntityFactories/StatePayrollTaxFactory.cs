/*
 * Creates state payroll tax entities. New items start with the state set to NotInAustralia and
 * every amount and rate at zero. Duplication returns the original's Clone.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class StatePayrollTaxFactory : AggregateFactory<ISAPIStatePayrollTax, StatePayrollTax>, IStatePayrollTaxFactory
	{
		static StatePayrollTaxFactory()
		{
			RegisterType(typeof(IStatePayrollTax), typeof(StatePayrollTax));
		}

		public StatePayrollTaxFactory(IProductProfile profile)
			: base(profile)
		{
		}

		/// <summary>
		/// Sets every field explicitly, so a new record has defined values before anything is
		/// entered.
		/// </summary>
		public override ISAPIStatePayrollTax GetNewItem()
		{
			var returnValue = new StatePayrollTax();

			// State is stored as an int, so the enum member is cast to its underlying number.
			returnValue.State = (int)StateAndTerritory.NotInAustralia;

			returnValue.TaxableWagesExceedAmount = decimal.Zero;

			returnValue.TaxableWagesExceptionAmount = decimal.Zero;

			returnValue.PayrollTaxRatePercentage = decimal.Zero;

			returnValue.FringeBenefits = decimal.Zero;

			returnValue.ContractorsPayments = decimal.Zero;

			returnValue.OtherFees = decimal.Zero;

			return returnValue;
		}

		/// <summary>
		/// Requires a non-null original. The result is exactly what Clone returns, with no further
		/// changes made here.
		/// </summary>
		public override ISAPIStatePayrollTax DuplicateItem(ISAPIStatePayrollTax original)
		{
			return original.Clone();
		}
	}
}
