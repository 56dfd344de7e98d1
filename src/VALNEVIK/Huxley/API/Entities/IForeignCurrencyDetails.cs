/*
 * Holds an optional foreign currency id and exchange rate; both are nullable and settable.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IForeignCurrencyDetails
    {
        int? ForeignCurrencyId { get; set; }
        decimal? CurrencyExchangeRate { get; set; }
    }
}
