namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.Entities;

    /// <summary>
    /// Entity Factory for ISAPIJobBalance
    /// </summary>
    public interface IJobBalanceFactory : IAggregateFactory<ISAPIJobBalance>
    {
        /// <summary>
        /// Gets a new balance for a job, kept per account.
        /// </summary>
        ISAPIJobBalance GetNewItem(int jobId, int accountId);
    }
}
