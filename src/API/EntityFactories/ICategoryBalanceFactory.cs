namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.Entities;

    /// <summary>
    /// Entity Factory for ISAPICategoryBalance
    /// </summary>
    public interface ICategoryBalanceFactory : IAggregateFactory<ISAPICategoryBalance>
    {
		/// <summary>
		/// Get an initialized occurrence of ISAPICategoryBalance
		/// </summary>
		/// <returns>Initialized instance of ISAPICategoryBalance</returns>
        ISAPICategoryBalance GetNewItem(int categoryId, int accountId);
    }
}
