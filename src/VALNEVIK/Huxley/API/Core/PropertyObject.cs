/*
 * Wraps one value of type int, long, string, bool, DateTime or double, chosen by constructor
 * overload, and converts it on read with the invariant culture. Every conversion goes through
 * Convert and may throw on a mismatched value, except ToIntOrDefault, which falls back to a
 * caller-supplied default. Equality and hashing follow the wrapped value, and cloning builds a new
 * wrapper around that same value.
 */
using System;
using System.Globalization;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// A named property value of an event or template (int, long, string, bool, DateTime or
    /// double), kept with its own type so that it is stored back in the matching property row.
    /// </summary>
    [Serializable]
    public class PropertyObject : ICloneable<PropertyObject>, IEquatable<PropertyObject>
    {
        public PropertyObject(int value) { Value = value; }

        public PropertyObject(long value) { Value = value; }

        public PropertyObject(string value) { Value = value; }

        public PropertyObject(bool value) { Value = value; }

        public PropertyObject(DateTime value) { Value = value; }

        public PropertyObject(double value) { Value = value; }

        public PropertyObject(PropertyObject other)
        {
            // A null source gives a wrapper whose Value is null.
            Value = other == null ? null : other.Value;
        }

        public object Value { get; }

        public int ToInt()
        {
            // A null Value converts to 0 here; a double such as 2.5 rounds to the nearest even
            // number, giving 2.
            return Convert.ToInt32(Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The value as an int, or <paramref name="defaultValue"/> when it is missing or does not
        /// convert.
        /// </summary>
        public int ToIntOrDefault(int defaultValue)
        {
            // Checked first because Convert would turn null into 0 instead of the default.
            if (Value == null) return defaultValue;
            try
            {
                // For example "12" gives 12, "abc" fails with FormatException and 3000000000L
                // fails with OverflowException, both falling back to the default.
                return Convert.ToInt32(Value, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return defaultValue;
            }
            catch (InvalidCastException)
            {
                return defaultValue;
            }
            catch (OverflowException)
            {
                return defaultValue;
            }
        }

        public long ToLong()
        {
            return Convert.ToInt64(Value, CultureInfo.InvariantCulture);
        }

        public bool ToBool()
        {
            return Convert.ToBoolean(Value, CultureInfo.InvariantCulture);
        }

        public double ToDouble()
        {
            return Convert.ToDouble(Value, CultureInfo.InvariantCulture);
        }

        public DateTime ToDateTime()
        {
            return Convert.ToDateTime(Value, CultureInfo.InvariantCulture);
        }

        public override string ToString()
        {
            // A null Value gives an empty string.
            return Convert.ToString(Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The property must not be null; the conversion calls a method on it.
        /// </summary>
        public static explicit operator bool(PropertyObject property)
        {
            return property.ToBool();
        }

        public static explicit operator int(PropertyObject property)
        {
            return property.ToInt();
        }

        public PropertyObject Clone()
        {
            // The copy refers to the same Value object.
            return new PropertyObject(this);
        }

        public bool Equals(PropertyObject other)
        {
            // Uses object.Equals, so a boxed int 1 and a boxed long 1 are not equal.
            return other != null && Equals(Value, other.Value);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PropertyObject);
        }

        public override int GetHashCode()
        {
            // A null Value hashes to 0, matching Equals, where two null values count as equal.
            return Value == null ? 0 : Value.GetHashCode();
        }
    }
}
