/*
 * Creates cash payment templates, either fresh or built from an existing event, plus their
 * standard and finance charge lines.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.Events;
    using Services.API.Templates;

    /// <summary>
    /// Template Factory for ISAPICashPaymentEventTemplate
    /// </summary>
    public interface ICashPaymentEventTemplateFactory : IAggregateFactory<ISAPICashPaymentEventTemplate>
    {
        ISAPICashPaymentEventTemplate GetNewItem(ISAPICashPaymentEvent CashPaymentEvent);

        ISAPICashPaymentEventLineTemplate GetNewLine();

        ISAPICashPaymentEventFinanceChargeLineTemplate GetNewFinanceChargeLine();

        /// <summary>
        /// Returns void, so any result lands in the template passed in rather than a new object.
        /// </summary>
        void Save2Template(ISAPICashPaymentEvent source, ISAPICashPaymentEventTemplate template);
    }
}
