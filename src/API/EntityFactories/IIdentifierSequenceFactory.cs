namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.Entities;

    /// <summary>
    /// Entity Factory for ISAPIIdentifierSequence
    /// </summary>
    public interface IIdentifierSequenceFactory : IAggregateFactory<ISAPIIdentifierSequence>
    {
		/// <summary>
		/// Get an initialized occurrence of ISAPISequenceNumber
		/// </summary>
		/// <returns>Initialized instance of ISAPISequenceNumber</returns>
        ISAPISequenceNumber GetNewSequenceNumber();

		/// <summary>
		/// Gets a new ISAPIAccountIdentifierSequence instance
		/// </summary>
		/// <returns>A new ISAPIAccountIdentifierSequence instance</returns>
        ISAPIAccountIdentifierSequence GetNewAccountIdentifierSequence();
    }
}
