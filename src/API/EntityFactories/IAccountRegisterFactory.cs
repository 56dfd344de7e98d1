namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.Entities;

    /// <summary>
    /// Entity Factory for ISAPIAccountRegister
    /// </summary>
    public interface IAccountRegisterFactory : IAggregateFactory<ISAPIAccountRegister>
    {
		/// <summary>
		/// Get an initialized occurrence of ISAPIAccountRegister
		/// </summary>
		/// <returns>Initialized instance of ISAPIAccountRegister</returns>
        ISAPIAccountRegister GetNewItem(int accountId, int year, int month);
    }
}
