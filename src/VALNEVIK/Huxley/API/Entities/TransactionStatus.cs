namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Stored Status of a journal transaction; a new row (0) is active.
    /// </summary>
    public enum TransactionStatus
    {
        Active = 0
    }
}
