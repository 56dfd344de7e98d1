/*
 * A payment method contract exposing only a settable Description string.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IPaymentMethod
    {
        string Description { get; set; }
    }
}
