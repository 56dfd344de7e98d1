/*
 * A marker contract that adds nothing to the Amount and AccountId members of
 * ICashPaymentEventLineTemplateBase.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICashPaymentEventLineTemplate : ICashPaymentEventLineTemplateBase
    {
    }
}
