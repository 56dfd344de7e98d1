namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.Entities;

    /// <summary>
    /// Entity Factory for ISAPICategoryRegister
    /// </summary>
    public interface ICategoryRegisterFactory : IAggregateFactory<ISAPICategoryRegister>
    {
		/// <summary>
		/// Get an initialized occurrence of ISAPICategoryRegister
		/// </summary>
		/// <returns>Initialized instance of ISAPICategoryRegister</returns>
        ISAPICategoryRegister GetNewItem(int categoryId, int accountId, int year, int month);
    }
}
