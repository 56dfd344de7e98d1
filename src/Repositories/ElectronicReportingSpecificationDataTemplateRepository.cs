/*
 * Hands out new, empty payment-summary detail objects and new payment-summary field objects for
 * electronic reporting specification data templates. The four detail getters construct value
 * objects directly. The field and payroll-category-reference getters pass their work to the
 * factory returned by GetFactory. The class keeps no state of its own beyond what its base keeps
 * from the profile.
 */
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class ElectronicReportingSpecificationDataTemplateRepository
		: Repository<ISAPIElectronicReportingSpecificationDataTemplate>
		, IElectronicReportingSpecificationDataTemplateRepository
	{
		/// <summary>
		/// Internal, so only code in this assembly can construct the repository; the profile goes
		/// unchanged to the base Repository.
		/// </summary>
		internal ElectronicReportingSpecificationDataTemplateRepository(IProductProfile profile)
			: base(profile)
		{
		}

		/// <summary>
		/// Each call returns a new, unshared instance, so callers can fill it in without affecting
		/// other callers.
		/// </summary>
		public IPaymentSummaryCompanyDetails GetNewCompanyDetails()
		{
			return new PaymentSummaryCompanyDetailsVO();
		}

		public IPaymentSummaryCompanyContactDetails GetNewCompanyContactDetails()
		{
			return new PaymentSummaryCompanyContactDetailsVO();
		}

		public IPaymentSummaryProviderDetails GetNewProviderDetails()
		{
			return new PaymentSummaryProviderDetailsVO();
		}

		public IPaymentSummaryProviderContactDetails GetNewProviderContactDetails()
		{
			return new PaymentSummaryProviderContactDetailsVO();
		}

		/// <summary>
		/// The name and generated description go to the factory unchanged; any checks on them
		/// happen there.
		/// </summary>
		public ISuperannuationPaymentSummaryField GetNewSuperannuationPaymentSummaryField(string name, string generatedDescription)
		{
			return Factory.GetNewSuperannuationPaymentSummaryField(name, generatedDescription);
		}

		public IStandardPaymentSummaryField GetNewStandardPaymentSummaryField(string name, string generatedDescription)
		{
			return Factory.GetNewStandardPaymentSummaryField(name, generatedDescription);
		}

		public INameablePaymentSummaryField GetNewNameablePaymentSummaryField(string name, string generatedDescription)
		{
			return Factory.GetNewNameablePaymentSummaryField(name, generatedDescription);
		}

		public IFringeBenefitPaymentSummaryField GetNewFringeBenefitPaymentSummaryField(string name, string generatedDescription)
		{
			return Factory.GetNewFringeBenefitPaymentSummaryField(name, generatedDescription);
		}

		public IExemptFringeBenefitPaymentSummaryField GetNewExemptFringeBenefitPaymentSummaryField(string name, string generatedDescription)
		{
			return Factory.GetNewExemptFringeBenefitPaymentSummaryField(name, generatedDescription);
		}

		/// <summary>
		/// Takes no arguments, so the caller must set the payroll category on the returned
		/// reference itself.
		/// </summary>
		public IStandardPaymentSummaryFieldPayrollCategoryRef GetNewStandardPaymentSummaryFieldPayrollCategoryRef()
		{
			return Factory.GetNewStandardPaymentSummaryFieldPayrollCategoryRef();
		}

		public ISuperannuationPaymentSummaryFieldPayrollCategoryRef GetNewSuperannuationPaymentSummaryFieldPayrollCategoryRef()
		{
			return Factory.GetNewSuperannuationPaymentSummaryFieldPayrollCategoryRef();
		}

		/// <summary>
		/// GetFactory is called again on every access. The as cast gives null when the returned
		/// object does not implement this factory interface, and every getter that uses Factory
		/// then throws NullReferenceException.
		/// </summary>
		private IElectronicReportingSpecificationDataTemplateFactory Factory
		{
			get { return GetFactory() as IElectronicReportingSpecificationDataTemplateFactory; }
		}
	}
}
