/*
 * An employee payment summary field that can be named by description.
 */
namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface INameableEmployeePaymentSummaryField
    {
        string Description { get; set; }
    }
}
