namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// The stored Status of a journal transaction (the codes of TransactionStatus): a new
    /// transaction (0) is active until it is marked for reversal.
    /// </summary>
    public enum JStatus
    {
        Active = TransactionStatus.Active,
        PendingReversal = 1
    }
}
