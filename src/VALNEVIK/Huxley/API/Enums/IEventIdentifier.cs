namespace VALNEVIK.Huxley.API.Enums
{
    /// <summary>
    /// A transaction's display id (e.g. "INV00042") split into its text prefix and trailing
    /// sequence number.
    /// </summary>
    public interface IEventIdentifier
    {
        string Prefix { get; }

        /// <summary>The trailing number; 0 when the id does not end in digits.</summary>
        long SequenceNumber { get; }

        /// <summary>How many digits the number is written with (leading zeros kept).</summary>
        int NumberOfDigits { get; }
    }
}
