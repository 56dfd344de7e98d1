/*
 * Holds one address string. The parameterless constructor leaves Address null, and ToString
 * returns Address unchanged, so formatting a recipient gives the bare address, or null when unset.
 */
using System;

namespace VALNEVIK.Huxley.API.AuditHistory
{
    /// <summary>
    /// A recipient of an audit notification.
    /// </summary>
    [Serializable]
    public class EmailAddress
    {
        public EmailAddress()
        {
        }

        public EmailAddress(string address)
        {
            Address = address;
        }

        public string Address { get; set; }

        public override string ToString()
        {
            return Address;
        }
    }
}
