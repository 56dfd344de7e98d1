/*
 * Creates new payroll detail objects for an employee: the details aggregate itself, pre-filled
 * with the default pay memo, and an empty object for each kind of pay line (salary, hourly wages,
 * tax, deductions, entitlements, expenses, superannuation and their user-defined variants), plus
 * entitlement accruals keyed by category and payroll year. The static constructor gives the base
 * AggregateFactory each interface paired with a concrete class before the factory is first used.
 * Apart from GetNewItem, which starts from the base result and then sets the memo, each method
 * constructs its object directly with new and sets at most the accrual's two keys.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class EmployeePayrollDetailsFactory : AggregateFactory<ISAPIEmployeePayrollDetails, EmployeePayrollDetails>, IEmployeePayrollDetailsFactory
	{
		/// <summary>
		/// The profile is only forwarded to the base constructor.
		/// </summary>
		public EmployeePayrollDetailsFactory(IProductProfile prof)
			: base(prof)
		{
		}

		/// <summary>
		/// Runs once before first use of the type; it registers sixteen interface-to-class pairs,
		/// one per line kind plus the aggregate and the accrual.
		/// </summary>
		static EmployeePayrollDetailsFactory()
		{
			RegisterType(typeof(IEmployeePayrollDetails), typeof(EmployeePayrollDetails));
			RegisterType(typeof(IEmployeePayrollDetailsDeductionLine), typeof(EmployeePayrollDetailsDeductionLine));
			RegisterType(typeof(IEmployeePayrollDetailsEntitlementLine), typeof(EmployeePayrollDetailsEntitlementLine));
			// The expense line interface is paired with the class named with "Expenses", the same
			// class GetNewExpenseLine creates.
			RegisterType(typeof(IEmployeePayrollDetailsExpenseLine), typeof(EmployeePayrollDetailsExpensesLine));
			RegisterType(typeof(IEmployeePayrollDetailsHourlyWagesLine), typeof(EmployeePayrollDetailsHourlyWagesLine));
			RegisterType(typeof(IEmployeePayrollDetailsLine), typeof(EmployeePayrollDetailsLine));
			RegisterType(typeof(IEmployeePayrollDetailsSuperannuationDeductionAfterTaxLine),
			             typeof(EmployeePayrollDetailsSuperannuationDeductionAfterTaxLine));
			RegisterType(typeof(IEmployeePayrollDetailsSuperannuationDeductionBeforeTaxLine),
			             typeof(EmployeePayrollDetailsSuperannuationDeductionBeforeTaxLine));
			RegisterType(typeof(IEmployeePayrollDetailsSuperannuationExpenseLine), typeof(EmployeePayrollDetailsSuperannuationExpenseLine));
			RegisterType(typeof(IEmployeePayrollDetailsTaxLine), typeof(EmployeePayrollDetailsTaxLine));
			RegisterType(typeof(IEmployeePayrollDetailsUserDefinedDeductionLine), typeof(EmployeePayrollDetailsUserDefinedDeductionLine));
			RegisterType(typeof(IEmployeePayrollDetailsUserDefinedEntitlementLine), typeof(EmployeePayrollDetailsUserDefinedEntitlementLine));
			RegisterType(typeof(IEmployeePayrollDetailsUserDefinedSuperannuationDeductionAfterTaxLine),
			             typeof(EmployeePayrollDetailsUserDefinedSuperannuationDeductionAfterTaxLine));
			RegisterType(typeof(IEmployeePayrollDetailsUserDefinedSuperannuationDeductionBeforeTaxLine),
			             typeof(EmployeePayrollDetailsUserDefinedSuperannuationDeductionBeforeTaxLine));
			RegisterType(typeof(IEmployeePayrollDetailsUserDefinedSuperannuationExpenseLine),
			             typeof(EmployeePayrollDetailsUserDefinedSuperannuationExpenseLine));
			RegisterType(typeof(IEmployeePayrollDetailsEntitlementAccrual), typeof(EmployeePayrollDetailsEntitlementAccrual));
		}

		/// <summary>
		/// Lets the base build the aggregate, then overwrites its memo with the localized
		/// pay-employee text, so each new set of payroll details starts with that memo whatever the
		/// base left in it.
		/// </summary>
		public override ISAPIEmployeePayrollDetails GetNewItem()
		{
			var newEmployeePayroll = base.GetNewItem();
			newEmployeePayroll.Memo = Languages.PayEmployeeMemo;
			return newEmployeePayroll;
		}

		/// <summary>
		/// The salary line is the plain EmployeePayrollDetailsLine registered for
		/// IEmployeePayrollDetailsLine; there is no separate salary class among these
		/// registrations.
		/// </summary>
		public IEmployeePayrollDetailsLine GetNewSalaryLine()
		{
			return new EmployeePayrollDetailsLine();
		}

		public IEmployeePayrollDetailsTaxLine GetNewTaxLine()
		{
			return new EmployeePayrollDetailsTaxLine();
		}

		public IEmployeePayrollDetailsHourlyWagesLine GetNewHourlyLine()
		{
			return new EmployeePayrollDetailsHourlyWagesLine();
		}

		public IEmployeePayrollDetailsDeductionLine GetNewDeductionLine()
		{
			return new EmployeePayrollDetailsDeductionLine();
		}

		public IEmployeePayrollDetailsEntitlementLine GetNewEntitlementLine()
		{
			return new EmployeePayrollDetailsEntitlementLine();
		}

		public IEmployeePayrollDetailsExpenseLine GetNewExpenseLine()
		{
			return new EmployeePayrollDetailsExpensesLine();
		}

		/// <summary>
		/// The user-defined variants are separate classes from the standard lines above, each
		/// registered against its own interface.
		/// </summary>
		public IEmployeePayrollDetailsUserDefinedDeductionLine GetNewUserDefinedDeductionLine()
		{
			return new EmployeePayrollDetailsUserDefinedDeductionLine();
		}

		public IEmployeePayrollDetailsUserDefinedEntitlementLine GetNewUserDefinedEntitlementLine()
		{
			return new EmployeePayrollDetailsUserDefinedEntitlementLine();
		}

		public IEmployeePayrollDetailsSuperannuationDeductionAfterTaxLine GetNewSuperannuationDeductionAfterTaxLine()
		{
			return new EmployeePayrollDetailsSuperannuationDeductionAfterTaxLine();
		}

		public IEmployeePayrollDetailsSuperannuationDeductionBeforeTaxLine GetNewSuperannuationDeductionBeforeTaxLine()
		{
			return new EmployeePayrollDetailsSuperannuationDeductionBeforeTaxLine();
		}

		public IEmployeePayrollDetailsSuperannuationExpenseLine GetNewSuperannuationExpenseLine()
		{
			return new EmployeePayrollDetailsSuperannuationExpenseLine();
		}

		/// <summary>
		/// The user-defined superannuation lines follow the same pattern: after tax, before tax and
		/// employer expense each get their own class.
		/// </summary>
		public IEmployeePayrollDetailsUserDefinedSuperannuationDeductionAfterTaxLine GetNewUserDefinedSuperannuationDeductionAfterTaxLine()
		{
			return new EmployeePayrollDetailsUserDefinedSuperannuationDeductionAfterTaxLine();
		}

		public IEmployeePayrollDetailsUserDefinedSuperannuationDeductionBeforeTaxLine GetNewUserDefinedSuperannuationDeductionBeforeTaxLine()
		{
			return new EmployeePayrollDetailsUserDefinedSuperannuationDeductionBeforeTaxLine();
		}

		public IEmployeePayrollDetailsUserDefinedSuperannuationExpenseLine GetNewUserDefinedSuperannuationExpenseLine()
		{
			return new EmployeePayrollDetailsUserDefinedSuperannuationExpenseLine();
		}

		/// <summary>
		/// An accrual is tied to one entitlement category and one payroll year. Both values are
		/// stored as given with no range check, and every other property keeps its default.
		/// </summary>
		public IEmployeePayrollDetailsEntitlementAccrual GetNewEntitlementAccrual(int entitlementPayrollCategoryId, int payrollYear)
		{
			return new EmployeePayrollDetailsEntitlementAccrual
			{
				EntitlementPayrollCategoryId = entitlementPayrollCategoryId,
				PayrollYear = payrollYear
			};
		}

	}
}
