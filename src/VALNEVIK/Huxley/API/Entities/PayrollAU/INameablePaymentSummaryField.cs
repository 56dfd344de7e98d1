/*
 * A payment summary field that can be named by description.
 */
namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface INameablePaymentSummaryField
    {
        string Description { get; set; }
    }
}
