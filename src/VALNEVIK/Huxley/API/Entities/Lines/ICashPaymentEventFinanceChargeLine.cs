/*
 * A finance charge line that adds no members to the cash payment line base.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ICashPaymentEventFinanceChargeLine : ICashPaymentEventLineBase
    {
    }
}
