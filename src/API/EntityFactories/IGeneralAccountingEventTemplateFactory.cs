/*
 * Creates general accounting templates, fresh or built from an event, and their lines; there is
 * only one line kind.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.Events;
    using Services.API.Templates;

    /// <summary>
    /// Template Factory for ISAPIGeneralAccountingEventTemplate
    /// </summary>
    public interface IGeneralAccountingEventTemplateFactory : IAggregateFactory<ISAPIGeneralAccountingEventTemplate>
    {
        ISAPIGeneralAccountingEventTemplate GetNewItem(ISAPIGeneralAccountingEvent generalAccountingEvent);

        ISAPIGeneralAccountingEventLineTemplate GetNewLine();

        /// <summary>
        /// Updates the given template from the source event instead of returning a new one.
        /// </summary>
        void Save2Template(ISAPIGeneralAccountingEvent source, ISAPIGeneralAccountingEventTemplate template);
    }
}
