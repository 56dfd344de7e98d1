namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// A money amount read from its owner. For a foreign currency amount, Value is the foreign
    /// value and ValueInLocalCurrency the local one.
    /// </summary>
    public interface IAmount
    {
        decimal Value { get; }
        decimal ValueInLocalCurrency { get; }
        int? ForeignCurrencyId { get; }
        decimal? CurrencyExchangeRate { get; }
    }
}
