using System;

namespace VALNEVIK.Huxley.Utilities
{
    /// <summary>
    /// The rounding of money and unit amounts: half away from zero, as accounting rounds.
    /// </summary>
    public static class RoundingUtility
    {
        /// <summary>
        /// The places a unit amount (price, cost per unit) is kept to; the stored columns are
        /// decimal(19,6).
        /// </summary>
        public const int UnitAmountDecimalPlaces = 6;

        public const int MoneyDecimalPlaces = 2;

        public static decimal Round(decimal value, int decimals)
        {
            return decimal.Round(value, decimals, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// A money amount rounded to cents.
        /// </summary>
        public static decimal Round(this decimal value)
        {
            return Round(value, MoneyDecimalPlaces);
        }

        public static decimal RoundUnitAmount(decimal value)
        {
            return Round(value, UnitAmountDecimalPlaces);
        }
    }
}
