namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Huxley.API.Entities.Lines;
    using Services.API.Events;
    using Services.API.Templates;

    /// <summary>
    /// Entity Factory for ISAPICashPaymentEvent
    /// </summary>
    public interface ICashPaymentEventFactory : IAggregateFactory<ISAPICashPaymentEvent>
    {
        /// <summary>
        /// Builds a new cash payment event with its values taken from the given template.
        /// </summary>
        ISAPICashPaymentEvent GetNewItem(ISAPICashPaymentEventTemplate cashPaymentEventTemplate);

        /// <summary>
        /// Gets a new standard line for a cash payment event.
        /// </summary>
        ISAPICashPaymentEventLine GetNewLine();

        /// <summary>
        /// Gets a new finance charge line for a cash payment event.
        /// </summary>
        ISAPICashPaymentEventFinanceChargeLine GetNewFinanceChargeLine();

        /// <summary>
        /// Get a new ICashPaymentEventElectronicPaymentFromCashPaymentLine instance.
        /// </summary>
        ICashPaymentEventElectronicPaymentFromCashPaymentLine GetNewElectronicPaymentFromCashPaymentLine();

        /// <summary>
        /// Get a new ICashPaymentEventElectronicPaymentFromPayBillLine instance.
        /// </summary>
        ICashPaymentEventElectronicPaymentFromPayBillLine GetNewElectronicPaymentFromPayBillLine();

        /// <summary>
        /// Get a new ICashPaymentEventElectronicPaymentFromEmployeePaymentLine instance.
        /// </summary>
        ICashPaymentEventElectronicPaymentFromEmployeePaymentLine GetNewElectronicPaymentFromEmployeePaymentLine();

        /// <summary>
        /// Get a new ICashPaymentEventElectronicPaymentFromPayLiabilityLine instance.
        /// </summary>
        ICashPaymentEventElectronicPaymentFromPayLiabilityLine GetNewElectronicPaymentFromPayLiabilityLine();

        /// <summary>
        /// Gets the new adjustment line.
        /// </summary>
        ISAPICashPaymentEventAdjustmentLine GetNewAdjustmentLine();
    }
}
