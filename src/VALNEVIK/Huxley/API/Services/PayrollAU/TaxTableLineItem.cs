using System;
using System.Globalization;

namespace VALNEVIK.Huxley.API.Services.PayrollAU
{
    /// <summary>
    /// One fixed-width line of a plain tax table: the key of the table (scale) it belongs to in
    /// characters 1-5, then the low end and high end of the earnings band, the tax amount and the
    /// tax rate, twelve characters each. A field that is missing (a short last line) or not a
    /// number reads as 0.
    /// </summary>
    [Serializable]
    public class TaxTableLineItem
    {
        private const int KeyLength = 5;
        private const int FieldLength = 12;

        public TaxTableLineItem(string data)
        {
            Data = data ?? string.Empty;
        }

        /// <summary>The line as read from the file.</summary>
        public string Data { get; }

        public decimal LowEnd
        {
            get { return GetDecimal(0); }
        }

        public decimal HighEnd
        {
            get { return GetDecimal(1); }
        }

        public decimal TaxAmount
        {
            get { return GetDecimal(2); }
        }

        public decimal TaxRate
        {
            get { return GetDecimal(3); }
        }

        /// <summary>
        /// The key of the table the line belongs to; empty for a blank line.
        /// </summary>
        public string GetKey()
        {
            return GetField(0, KeyLength);
        }

        private decimal GetDecimal(int fieldIndex)
        {
            decimal value;
            return decimal.TryParse(GetField(KeyLength + fieldIndex * FieldLength, FieldLength), NumberStyles.Number, CultureInfo.InvariantCulture, out value)
                ? value
                : 0m;
        }

        private string GetField(int start, int length)
        {
            if (start >= Data.Length) return string.Empty;
            return Data.Substring(start, Math.Min(length, Data.Length - start)).Trim();
        }

        public override string ToString()
        {
            return Data;
        }
    }
}
