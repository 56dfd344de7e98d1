using System;
using System.Security.Cryptography;
using System.Text;

namespace VALNEVIK.Huxley.Utilities.Cryptography
{
    /// <summary>
    /// Password hashes and random keys. A password is stored as SHA-256 over its UTF-8 bytes
    /// followed by a random salt; older files hold an unsalted MD5 hash of the password text.
    /// </summary>
    public static class CryptographyHelper
    {
        /// <summary>
        /// The size in bytes of an MD5 hash, also used as the size of a password salt.
        /// </summary>
        public const int MD5_Hash_Size = 16;

        /// <summary>
        /// <paramref name="length"/> bytes from the cryptographic random number generator.
        /// </summary>
        public static byte[] GetRandomNumbersArray(int length)
        {
            return RandomNumberGenerator.GetBytes(length);
        }

        public static byte[] GetSHA256(string text, byte[] salt)
        {
            if (text == null) throw new ArgumentNullException(nameof(text));

            var textBytes = Encoding.UTF8.GetBytes(text);
            var saltBytes = salt ?? Array.Empty<byte>();
            var data = new byte[textBytes.Length + saltBytes.Length];
            Buffer.BlockCopy(textBytes, 0, data, 0, textBytes.Length);
            Buffer.BlockCopy(saltBytes, 0, data, textBytes.Length, saltBytes.Length);
            return SHA256.HashData(data);
        }

        public static bool VerifySHA256Hash(string text, byte[] hash, byte[] salt)
        {
            if (text == null || hash == null)
                return false;

            return CryptographicOperations.FixedTimeEquals(GetSHA256(text, salt), hash);
        }

        private static byte[] GetMd5(string text)
        {
            if (text == null) throw new ArgumentNullException(nameof(text));

            return MD5.HashData(Encoding.UTF8.GetBytes(text));
        }

        public static bool VerifyMd5Hash(string text, byte[] hash)
        {
            if (text == null || hash == null)
                return false;

            return CryptographicOperations.FixedTimeEquals(GetMd5(text), hash);
        }
    }
}
