/*
 * Declares factory methods for the parts of an electronic reporting specification data template.
 * These cover company and provider details with their contacts, several kinds of payment summary
 * field, and the payroll category references attached to fields. None of these factories takes a
 * session or unit of work, so building a blank object does not touch storage; storing goes through
 * the inherited IRepository members.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.API.ValueObjects;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

    /// <summary>
    /// This is a special kind of entity repository that doesn't use the entity_EntityCode naming convention
    /// </summary>
    public interface IElectronicReportingSpecificationDataTemplateRepository : IRepository<ISAPIElectronicReportingSpecificationDataTemplate>
    {
        IPaymentSummaryCompanyDetails GetNewCompanyDetails();

        IPaymentSummaryCompanyContactDetails GetNewCompanyContactDetails();

        IPaymentSummaryProviderDetails GetNewProviderDetails();

        IPaymentSummaryProviderContactDetails GetNewProviderContactDetails();

        /// <summary>
        /// Each field factory takes a name and a generated description, while the two payroll
        /// category ref factories below take no arguments.
        /// </summary>
        ISuperannuationPaymentSummaryField GetNewSuperannuationPaymentSummaryField(string name, string generatedDescription);

        IStandardPaymentSummaryField GetNewStandardPaymentSummaryField(string name, string generatedDescription);

        INameablePaymentSummaryField GetNewNameablePaymentSummaryField(string name, string generatedDescription);

        IFringeBenefitPaymentSummaryField GetNewFringeBenefitPaymentSummaryField(string name, string generatedDescription);

        IExemptFringeBenefitPaymentSummaryField GetNewExemptFringeBenefitPaymentSummaryField(string name, string generatedDescription);

        IStandardPaymentSummaryFieldPayrollCategoryRef GetNewStandardPaymentSummaryFieldPayrollCategoryRef();

        ISuperannuationPaymentSummaryFieldPayrollCategoryRef GetNewSuperannuationPaymentSummaryFieldPayrollCategoryRef();
    }
}
