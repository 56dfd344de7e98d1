/*
 * Superannuation expense line of a pay liability event; adds nothing to base.
 */
namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IPayLiabilityEventSuperannuationExpenseLine : IPayLiabilityEventLineBase
    {
    }
}
