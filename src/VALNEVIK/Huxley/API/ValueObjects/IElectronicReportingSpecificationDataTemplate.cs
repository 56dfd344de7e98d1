/*
 * Four nullable ids of company and provider details and their contact details; any of them may be
 * unset.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IElectronicReportingSpecificationDataTemplate
    {
        int? CompanyDetailsId { get; set; }
        int? CompanyContactDetailsId { get; set; }
        int? ProviderCompanyDetailsId { get; set; }
        int? ProviderContactDetailsId { get; set; }
    }
}
