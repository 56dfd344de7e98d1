namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Huxley.API.Entities.Lines;
    using Services.API.Events;
    using Services.API.Templates;

    /// <summary>
    /// Entity Factory for ISAPICashReceiptEvent
    /// </summary>
    public interface ICashReceiptEventFactory : IAggregateFactory<ISAPICashReceiptEvent>
    {
        /// <summary>
        /// Builds a new cash receipt event with its values taken from the given template.
        /// </summary>
        ISAPICashReceiptEvent GetNewItem(ISAPICashReceiptEventTemplate cashReceiptEventTemplate);

        /// <summary>
        /// Gets a new standard line for a cash receipt event.
        /// </summary>
        ISAPICashReceiptEventLine GetNewLine();

        /// <summary>
        /// Gets a new finance charge line for a cash receipt event.
        /// </summary>
        ISAPICashReceiptEventFinanceChargeLine GetNewFinanceChargeLine();

        /// <summary>
        /// Gets the new adjustment line.
        /// </summary>
        ISAPICashReceiptEventAdjustmentLine GetNewAdjustmentLine();

        /// <summary>
        /// Gets the new bank deposit from cash receipt line.
        /// </summary>
        ICashReceiptEventBankDepositFromCashReceiptLine GetNewBankDepositFromCashReceiptLine();

        /// <summary>
        /// Gets the new bank deposit from cash payment line.
        /// </summary>
        ICashReceiptEventBankDepositFromCashPaymentLine GetNewBankDepositFromCashPaymentLine();

        /// <summary>
        /// Gets the new bank deposit from sale line.
        /// </summary>
        ICashReceiptEventBankDepositFromSaleLine GetNewBankDepositFromSaleLine();

        /// <summary>
        /// Gets the new bank deposit from purchase line.
        /// </summary>
        ICashReceiptEventBankDepositFromPurchaseLine GetNewBankDepositFromPurchaseLine();

        /// <summary>
        /// Gets the new bank deposit from general accounting line.
        /// </summary>
        ICashReceiptEventBankDepositFromGeneralAccountingLine GetNewBankDepositFromGeneralAccountingLine();

        /// <summary>
        /// Gets the new bank deposit from build item line.
        /// </summary>
        ICashReceiptEventBankDepositFromBuildItemLine GetNewBankDepositFromBuildItemLine();

        /// <summary>
        /// Gets the new bank deposit from inventory adjustment line.
        /// </summary>
        ICashReceiptEventBankDepositFromInventoryAdjustmentLine GetNewBankDepositFromInventoryAdjustmentLine();

        /// <summary>
        /// Gets the new bank deposit from receive payment line.
        /// </summary>
        ICashReceiptEventBankDepositFromReceivePaymentLine GetNewBankDepositFromReceivePaymentLine();

        /// <summary>
        /// Gets the new bank deposit from pay refund line.
        /// </summary>
        ICashReceiptEventBankDepositFromPayRefundLine GetNewBankDepositFromPayRefundLine();

        /// <summary>
        /// Gets the new bank deposit from pay bill line.
        /// </summary>
        ICashReceiptEventBankDepositFromPayBillLine GetNewBankDepositFromPayBillLine();

        /// <summary>
        /// Gets the new bank deposit from receive refund line.
        /// </summary>
        ICashReceiptEventBankDepositFromReceiveRefundLine GetNewBankDepositFromReceiveRefundLine();

        /// <summary>
        /// Gets the new bank deposit from transfer money line.
        /// </summary>
        ICashReceiptEventBankDepositFromTransferMoneyLine GetNewBankDepositFromTransferMoneyLine();
    }
}
