/*
 * Choice of pay slip delivery; the default value 0 is NotDelivered, and EmailAndPrint covers both
 * channels.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public enum PaySlipDeliveryOptions
    {
        NotDelivered,
        Print,
        Email,
        EmailAndPrint
    }
}
