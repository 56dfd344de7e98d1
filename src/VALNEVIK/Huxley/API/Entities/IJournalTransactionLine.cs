namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// A numbered line of a journal transaction.
    /// </summary>
    public interface IJournalTransactionLine
    {
        IJournalTransaction Transaction { get; set; }

        int LineNumber { get; set; }
    }
}
