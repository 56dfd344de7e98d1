namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.Entities;
    using Services.API.Events;
    using Services.API.Templates;

    /// <summary>
    /// Entity Factory for ISAPIGeneralAccountingEvent
    /// </summary>
    public interface IGeneralAccountingEventFactory : IAggregateFactory<ISAPIGeneralAccountingEvent>
    {
		/// <summary>
		/// Gets a new ISAPIGeneralAccountingEvent instance
		/// </summary>
		/// <returns>A new ISAPIGeneralAccountingEvent instance</returns>
        ISAPIGeneralAccountingEvent GetNewItem(ISAPIGeneralAccountingEventTemplate generalAccountingEventTemplate);

		/// <summary>
		/// Gets a new ISAPIGeneralAccountingEventLine instance
		/// </summary>
		/// <returns>A new ISAPIGeneralAccountingEventLine instance</returns>
        ISAPIGeneralAccountingEventLine GetNewLine();
    }
}
