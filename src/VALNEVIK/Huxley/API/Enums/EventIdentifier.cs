using System;
using System.Globalization;

namespace VALNEVIK.Huxley.API.Enums
{
    public class EventIdentifier : IEventIdentifier
    {
        public EventIdentifier(string prefix, long sequenceNumber, int numberOfDigits)
        {
            Prefix = prefix ?? string.Empty;
            SequenceNumber = sequenceNumber;
            NumberOfDigits = numberOfDigits;
        }

        public string Prefix { get; }

        public long SequenceNumber { get; }

        public int NumberOfDigits { get; }

        /// <summary>
        /// Splits <paramref name="displayId"/> at its trailing run of digits. An id without
        /// trailing digits (or too many to hold) has sequence number 0.
        /// </summary>
        public static EventIdentifier From(string displayId)
        {
            var text = (displayId ?? string.Empty).Trim();
            var start = text.Length;
            while (start > 0 && char.IsDigit(text[start - 1]))
            {
                start--;
            }

            var digits = text.Substring(start);
            long number;
            if (digits.Length == 0 || !long.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out number))
            {
                return new EventIdentifier(text, 0, 0);
            }
            return new EventIdentifier(text.Substring(0, start), number, digits.Length);
        }

        /// <summary>The identifier that follows this one, written with at least as many digits.</summary>
        public EventIdentifier Next()
        {
            var next = SequenceNumber + 1;
            return new EventIdentifier(Prefix, next, Math.Max(NumberOfDigits, next.ToString(CultureInfo.InvariantCulture).Length));
        }

        public override string ToString()
        {
            return Prefix + SequenceNumber.ToString(CultureInfo.InvariantCulture).PadLeft(NumberOfDigits, '0');
        }
    }
}
