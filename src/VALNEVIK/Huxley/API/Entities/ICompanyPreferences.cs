/*
 * A preferences contract exposing one settable flag, UseMultiCurrency.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICompanyPreferences
    {
        bool UseMultiCurrency { get; set; }
    }
}
