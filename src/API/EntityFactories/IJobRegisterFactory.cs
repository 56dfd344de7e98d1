namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.Entities;

    /// <summary>
    /// Entity Factory for ISAPIJobRegister
    /// </summary>
    public interface IJobRegisterFactory : IAggregateFactory<ISAPIJobRegister>
    {
		/// <summary>
		/// Get an initialized occurrence of ISAPIJobRegister
		/// </summary>
		/// <returns>Initialized instance of ISAPIJobRegister</returns>
        ISAPIJobRegister GetNewItem(int jobId, int accountId, int year, int month);
    }
}
