namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.Entities;

    /// <summary>
    /// Entity Factory for ISAPIJournalTransaction
    /// </summary>
    public interface IJournalTransactionFactory : IAggregateFactory<ISAPIJournalTransaction>
    {
        /// <summary>
        /// Gets a new line for a journal transaction.
        /// </summary>
        ISAPIJournalLine GetNewLine();
    }
}
