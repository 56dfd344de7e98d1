namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.Entities;

    /// <summary>
    /// Entity Factory for ISAPIContactLog
    /// </summary>
    public interface IContactLogFactory : IAggregateFactory<ISAPIContactLog>
    {
		/// <summary>
		/// Get an initialized occurrence of ISAPIContactLog
		/// </summary>
		/// <returns>Initialized instance of ISAPIContactLog</returns>
        ISAPIContactLog GetNewItem(int cardId);
    }
}
