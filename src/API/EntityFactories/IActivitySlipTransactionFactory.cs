namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.TimeBilling;
    using Services.API.TimeBilling.Services;

    /// <summary>
    /// Entity Factory for ISAPIActivitySlipTransaction
    /// </summary>
    public interface IActivitySlipTransactionFactory : IAggregateFactory<ISAPIActivitySlipTransaction>
    {
		/// <summary>
		/// Get an initialized occurrence of ISAPIActivitySlipTransactionLine
		/// </summary>
		/// <returns>Initialized instance of ISAPIActivitySlipTransactionLine</returns>
        ISAPIActivitySlipTransactionLine GetNewLine();
    }
}
