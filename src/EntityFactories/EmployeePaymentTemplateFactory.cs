/*
 * Builds new, blank payment template objects for an employee: a template header seeded from the
 * employee's payroll details, one empty object per kind of template line, job and time allocation
 * value objects, and allocations that carry their own banking details. The static constructor runs
 * before the factory is first used and hands the base AggregateFactory each interface type paired
 * with a concrete class. The class declares no instance fields of its own, so its create methods
 * can be called in any order. Only the amount-and-bank overload of
 * GetNewEmployeePaymentTemplateAllocation goes through other methods here, building on the
 * parameterless overload and then AddBankingDetails.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Services.API.ValueObjects;
using VALNEVIK.Huxley.Utilities.Collections;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class EmployeePaymentTemplateFactory : AggregateFactory<ISAPIEmployeePaymentTemplate, EmployeePaymentTemplate>,
																	IEmployeePaymentTemplateFactory
	{

		/// <summary>
		/// The profile is only passed on to the base; nothing in this class reads it.
		/// </summary>
		public EmployeePaymentTemplateFactory(IProductProfile prof) : base(prof)
		{

		}

		/// <summary>
		/// A static constructor runs once, before the first instance is made or any static member
		/// is used, so these registrations are in place before any create method can run.
		/// </summary>
		static EmployeePaymentTemplateFactory()
		{
			RegisterType(typeof(IEmployeePaymentTemplate), typeof(EmployeePaymentTemplate));
			RegisterType(typeof(IEmployeePaymentTemplateLine), typeof(EmployeePaymentTemplateLine));
			RegisterType(typeof(IEmployeePaymentTemplateTaxLine), typeof(EmployeePaymentTemplateTaxLine));
			RegisterType(typeof(IEmployeePaymentTemplateEntitlementLine), typeof(EmployeePaymentTemplateEntitlementLine));
			RegisterType(typeof(IEmployeePaymentTemplateDeductionLine), typeof(EmployeePaymentTemplateDeductionLine));
			RegisterType(typeof(IEmployeePaymentTemplateExpenseLine), typeof(EmployeePaymentTemplateExpenseLine));
			RegisterType(typeof(IEmployeePaymentTemplateHourlyWagesLine), typeof(EmployeePaymentTemplateHourlyWagesLine));
			RegisterType(typeof(IEmployeePaymentTemplateSuperannuationDeductionAfterTaxLine),
						 typeof(EmployeePaymentTemplateSuperannuationDeductionAfterTaxLine));
			RegisterType(typeof(IEmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine),
						 typeof(EmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine));
			RegisterType(typeof(IEmployeePaymentTemplateSuperannuationExpenseLine),
						 typeof(EmployeePaymentTemplateSuperannuationExpenseLine));
			RegisterType(typeof(IEmployeePaymentTemplateAllocation), typeof(EmployeePaymentTemplateAllocation));
		}

		/// <summary>
		/// Translates the employee's payslip delivery setting into the document action stored on a
		/// new template. The four keys listed are the only values the lookup covers, and the map is
		/// built once and shared by all instances as a static read-only field.
		/// </summary>
		private static readonly ImmutableDictionary<PaySlipDeliveryOptions, DocumentAction> DeliveryStatusMapper =
					new ImmutableDictionary<PaySlipDeliveryOptions, DocumentAction>(new Dictionary<PaySlipDeliveryOptions, DocumentAction>()
					{
						{ PaySlipDeliveryOptions.Email, DocumentAction.Email },
						{ PaySlipDeliveryOptions.EmailAndPrint, DocumentAction.EmailAndPrint },
						{ PaySlipDeliveryOptions.Print, DocumentAction.Print },
						{ PaySlipDeliveryOptions.NotDelivered, DocumentAction.NotDelivered },
					});

		/// <summary>
		/// Seeds a template from existing payroll details: employee, category and memo are copied
		/// as they are, delivery is translated through DeliveryStatusMapper, and the template
		/// starts active. A null argument throws a NullReferenceException at the first property
		/// read.
		/// </summary>
		public ISAPIEmployeePaymentTemplate GetNewItem(IEmployeePayrollDetails employeePayrollDetails)
		{
			var employeePaymentTemplate = new EmployeePaymentTemplate();

			employeePaymentTemplate.EmployeeId = employeePayrollDetails.EmployeeId;
			employeePaymentTemplate.CategoryId = employeePayrollDetails.CategoryId;
			employeePaymentTemplate.Memo = employeePayrollDetails.Memo;
			// The mapped DocumentAction is stored as its underlying integer; for example,
			// PaySlipDeliveryOptions.Print becomes (int)DocumentAction.Print.
			employeePaymentTemplate.DeliveryStatus = (int)DeliveryStatusMapper[employeePayrollDetails.PaySlipDelivery];
			employeePaymentTemplate.IsActive = true;
			return employeePaymentTemplate;
		}

		/// <summary>
		/// Each of the line methods below returns a fresh instance with default property values;
		/// nothing is linked to a template here.
		/// </summary>
		public ISAPIEmployeePaymentTemplateLine GetNewLine()
		{
			return new EmployeePaymentTemplateLine();
		}

		public ISAPIEmployeePaymentTemplateTaxLine GetNewTaxLine()
		{
			return new EmployeePaymentTemplateTaxLine();
		}

		public ISAPIEmployeePaymentTemplateEntitlementLine GetNewEntitlementLine()
		{
			return new EmployeePaymentTemplateEntitlementLine();
		}

		public ISAPIEmployeePaymentTemplateDeductionLine GetNewDeductionLine()
		{
			return new EmployeePaymentTemplateDeductionLine();
		}

		public ISAPIEmployeePaymentTemplateExpenseLine GetNewExpenseLine()
		{
			return new EmployeePaymentTemplateExpenseLine();
		}

		public ISAPIEmployeePaymentTemplateHourlyWagesLine GetNewHourlyWagesLine()
		{
			return new EmployeePaymentTemplateHourlyWagesLine();
		}

		public ISAPIEmployeePaymentTemplateSuperannuationDeductionAfterTaxLine GetNewSuperannuationDeductionAfterTaxLine()
		{
			return new EmployeePaymentTemplateSuperannuationDeductionAfterTaxLine();
		}

		public ISAPIEmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine GetNewSuperannuationDeductionBeforeTaxLine()
		{
			return new EmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine();
		}

		public ISAPIEmployeePaymentTemplateSuperannuationExpenseLine GetNewSuperannuationExpenseLine()
		{
			return new EmployeePaymentTemplateSuperannuationExpenseLine();
		}

		public ISAPIEmployeePaymentTemplateAllocation GetNewEmployeePaymentTemplateAllocation()
		{
			return new EmployeePaymentTemplateAllocation
			{
				BankingDetails = new BankingDetails(),//For some reason Huxley.IAPI.Entities.PayrollAU.EmployeePaymentTemplateAllocation has a child BankingDetails hence its creation
			};
		}

		/// <summary>
		/// Packs the job id and amount into a new value object; no check is made here that the job
		/// exists or that the amount is positive.
		/// </summary>
		public ISAPIEmployeePaymentTemplateFinancialLineJobAllocation GetNewEmployeePaymentTemplateLineJobAllocation(int jobId, decimal amount)
		{
			return new EmployeePaymentTemplateFinancialLineJobAllocationVO(jobId, amount);
		}

		/// <summary>
		/// Either source id may be null, so an entry can point at a timesheet, an activity slip, or
		/// neither; hoursPaid is passed through unchanged.
		/// </summary>
		public ISAPIPayRunTimeAllocationData GetNewPayRunTimeAllocationData(int? timesheetId, int? activitySlipId, decimal hoursPaid)
		{
			return new PayRunTimeAllocationDataVO(timesheetId, activitySlipId, hoursPaid);
		}

		/// <summary>
		/// Builds the allocation through the parameterless overload so that the BankingDetails
		/// child exists, sets the amount and allocation type, then copies the caller's bank fields
		/// into that child.
		/// </summary>
		public ISAPIEmployeePaymentTemplateAllocation GetNewEmployeePaymentTemplateAllocation(decimal amount, AllocationType allocationType, IBankingDetails bankingDetails)
		{
			var employeePaymentTemplateAllocation = GetNewEmployeePaymentTemplateAllocation();
			employeePaymentTemplateAllocation.AllocationAmount = amount;
			employeePaymentTemplateAllocation.AllocationType = allocationType;

			// The copy writes to the child's properties, so it is only attempted when the child is
			// present; otherwise the allocation is returned without bank data.
			if (employeePaymentTemplateAllocation.BankingDetails != null)
			{//banking detail is a child. Need to create
				AddBankingDetails(employeePaymentTemplateAllocation, bankingDetails);
			}
			
			return employeePaymentTemplateAllocation;
		}

		/// <summary>
		/// Copies the seven bank fields one by one into the allocation's own BankingDetails instead
		/// of storing the caller's object, so the allocation never holds a reference to that
		/// object. A null bankingDetails throws on the first read.
		/// </summary>
		private void AddBankingDetails(ISAPIEmployeePaymentTemplateAllocation employeePaymentTemplateAllocation, IBankingDetails bankingDetails)
		{
			employeePaymentTemplateAllocation.BankingDetails.ABAAccountNumber = bankingDetails.ABAAccountNumber;
			employeePaymentTemplateAllocation.BankingDetails.AccountName = bankingDetails.AccountName;
			employeePaymentTemplateAllocation.BankingDetails.AccountNumber = bankingDetails.AccountNumber;
			employeePaymentTemplateAllocation.BankingDetails.BankNumber = bankingDetails.BankNumber;
			employeePaymentTemplateAllocation.BankingDetails.Detail1 = bankingDetails.Detail1;
			employeePaymentTemplateAllocation.BankingDetails.Detail2 = bankingDetails.Detail2;
			employeePaymentTemplateAllocation.BankingDetails.Detail3 = bankingDetails.Detail3;
		}
	}

}
