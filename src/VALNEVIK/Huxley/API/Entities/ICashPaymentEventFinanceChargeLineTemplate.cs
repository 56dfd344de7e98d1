/*
 * A marker contract that inherits Amount and AccountId from ICashPaymentEventLineTemplateBase
 * unchanged.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICashPaymentEventFinanceChargeLineTemplate : ICashPaymentEventLineTemplateBase
    {
    }
}
