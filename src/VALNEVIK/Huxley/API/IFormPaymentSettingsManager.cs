/*
 * This interface declares no members; it adds only a type name to its implementers.
 */
namespace VALNEVIK.Huxley.API
{
    public interface IFormPaymentSettingsManager
    {
    }
}
