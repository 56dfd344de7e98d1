using System;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
    /// <summary>
    /// A local currency amount fixed when it is made; unlike <see cref="Amount"/> it reads no owner,
    /// so later changes to the value it was taken from do not show in it.
    /// </summary>
    [Serializable]
    public class AmountValue : IAmount
    {
        private readonly decimal _value;

        public AmountValue(decimal value)
        {
            _value = value;
        }

        public decimal Value => _value;

        public decimal ValueInLocalCurrency => _value;

        public int? ForeignCurrencyId => null;

        public decimal? CurrencyExchangeRate => null;

        public override string ToString()
        {
            return _value.ToString();
        }
    }
}
