namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Huxley.API.ValueObjects;
    using Services.API.Entities;

    /// <summary>
    /// Entity Factory for ISAPIAccount
    /// </summary>
    public interface IAccountFactory : IAggregateFactory<ISAPIAccount>
    {
		/// <summary>
		/// Get an initialized occurrence of IAccountBankDetail
		/// </summary>
		/// <returns>Initialized instance of IAccountBankDetail</returns>
        IAccountBankDetail GetNewAccountBankDetail();
    }
}
