namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.Entities;

    /// <summary>
    /// Entity Factory for ISAPIAccountBudget
    /// </summary>
    public interface IAccountBudgetFactory : IAggregateFactory<ISAPIAccountBudget>
    {
		/// <summary>
		/// Get an initialized occurrence of ISAPIAccountBudget
		/// </summary>
		/// <returns>Initialized instance of ISAPIAccountBudget</returns>
        ISAPIAccountBudget GetNewItem(int accountId, int year, int month);
    }
}
