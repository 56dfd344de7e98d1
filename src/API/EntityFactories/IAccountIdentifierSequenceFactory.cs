namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.Entities;

    /// <summary>
    /// Entity Factory for ISAPIAccountIdentifierSequence
    /// </summary>
    public interface IAccountIdentifierSequenceFactory : IAggregateFactory<ISAPIAccountIdentifierSequence>
    {
		/// <summary>
		/// Get an initialized occurrence of ISAPIAccountIdentifierSequence.Sequence
		/// </summary>
		/// <returns>Initialized instance of ISAPIAccountIdentifierSequence.Sequence</returns>
        ISAPISequenceNumber GetNewSequenceNumber();
    }
}
