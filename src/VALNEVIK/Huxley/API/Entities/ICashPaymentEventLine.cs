/*
 * A marker contract that inherits every member of ICashPaymentEventLineBase and adds none.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICashPaymentEventLine : ICashPaymentEventLineBase
    {
    }
}
