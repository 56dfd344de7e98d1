/*
 * Creates cash receipt templates, fresh or built from an event, with standard and finance charge
 * lines.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Huxley.API.ValueObjects;
    using Services.API.Events;
    using Services.API.Templates;

    /// <summary>
    /// Template Factory for ISAPICashReceiptEventTemplate
    /// </summary>
    public interface ICashReceiptEventTemplateFactory : IAggregateFactory<ISAPICashReceiptEventTemplate>
    {
        ISAPICashReceiptEventTemplate GetNewItem(ISAPICashReceiptEvent CashReceiptEvent);

        ISAPICashReceiptEventLineTemplate GetNewLine();

        ISAPICashReceiptEventFinanceChargeLineTemplate GetNewFinanceChargeLine();

        /// <summary>
        /// Unlike the cash payment template factory, this one also supplies payment details
        /// objects.
        /// </summary>
        IPaymentDetails GetNewPaymentDetails();

        /// <summary>
        /// Void result: the source event is applied to the template argument, not returned.
        /// </summary>
        void Save2Template(ISAPICashReceiptEvent source, ISAPICashReceiptEventTemplate template);
    }
}
