using System;

namespace VALNEVIK.Huxley.Utilities.General
{
    public static class ByteArrayExtensions
    {
        /// <summary>
        /// Reads a row version (a big-endian counter of up to 8 bytes, as SQL Server's rowversion
        /// stores it) as a number; null or empty gives 0.
        /// </summary>
        public static ulong ToUlong(this byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
                return 0;
            if (bytes.Length > sizeof(ulong))
                throw new ArgumentException("A row version has at most 8 bytes.", nameof(bytes));

            ulong value = 0;
            foreach (var b in bytes)
            {
                value = (value << 8) | b;
            }
            return value;
        }
    }
}
