namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.TimeBilling;

    /// <summary>
    /// Entity Factory for ISAPIActivityTransaction
    /// </summary>
    public interface IActivityTransactionFactory : IAggregateFactory<ISAPIActivityTransaction>
    {
		/// <summary>
		/// Get an initialized occurrence of ISAPIActivityTransactionLine
		/// </summary>
		/// <returns>Initialized instance of ISAPIActivityTransactionLine</returns>
        ISAPIActivityTransactionLine GetNewLine();
    }
}
