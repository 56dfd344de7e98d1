/*
 * Creates cash receipt events, either by duplicating an existing event or from a cash receipt
 * event template. A static constructor maps each event, line and payment details interface to a
 * concrete class through RegisterType. DuplicateItem lets the base class copy the event and zeroes
 * its allocated amount. It then builds a fresh line for every original line, choosing the concrete
 * kind by interface tests and copying value members and a duplicated tax transaction. GetNewItem
 * from a template copies the template's members, links the template by Id, records its
 * tax-inclusive flag as a property, and turns each template line into a plain or a finance charge
 * line.
 */
namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Entities.Lines;
    using VALNEVIK.Huxley.API.ValueObjects;
    using VALNEVIK.Huxley.API.Configuration;
    using VALNEVIK.Huxley.BusinessLayer.API;
    using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
    using VALNEVIK.Huxley.BusinessLayer.Utilities;
    using VALNEVIK.Huxley.DataAccessLayer.Utilities;
    using VALNEVIK.Huxley.Services.API.Entities;
    using VALNEVIK.Huxley.Services.API.Events;
    using VALNEVIK.Huxley.Services.API.Templates;

    /// <summary>
    /// Factory for cash receipt events.
    /// </summary>
    internal class CashReceiptEventFactory : AggregateFactory<ISAPICashReceiptEvent, CashReceiptEvent>, ICashReceiptEventFactory
	{
        /// <summary>
        /// Runs once before the factory type is first used, so the mappings exist before any
        /// instance is created.
        /// </summary>
        static CashReceiptEventFactory()
        {
            // Register interfaces to implementations
            RegisterType(typeof(ICashReceiptEvent), typeof(CashReceiptEvent));
            RegisterType(typeof(ICashReceiptEventLine), typeof(CashReceiptEventLine));
            RegisterType(typeof(ICashReceiptEventLineBase), typeof(CashReceiptEventLineBase));            
            RegisterType(typeof(ICashReceiptEventFinanceChargeLine), typeof(CashReceiptEventFinanceChargeLine));
            RegisterType(typeof(ICashReceiptEventAdjustmentLine), typeof(CashReceiptEventAdjustmentLine));
            RegisterType(typeof(ICashReceiptEventBankDepositFromCashReceiptLine), typeof(CashReceiptEventBankDepositFromCashReceiptLine));
            RegisterType(typeof(ICashReceiptEventBankDepositFromCashPaymentLine), typeof(CashReceiptEventBankDepositFromCashPaymentLine));
            RegisterType(typeof(ICashReceiptEventBankDepositFromSaleLine), typeof(CashReceiptEventBankDepositFromSaleLine));
            RegisterType(typeof(ICashReceiptEventBankDepositFromPurchaseLine), typeof(CashReceiptEventBankDepositFromPurchaseLine));
            RegisterType(typeof(ICashReceiptEventBankDepositFromGeneralAccountingLine), typeof(CashReceiptEventBankDepositFromGeneralAccountingLine));
            RegisterType(typeof(ICashReceiptEventBankDepositFromBuildItemLine), typeof(CashReceiptEventBankDepositFromBuildItemLine));
            RegisterType(typeof(ICashReceiptEventBankDepositFromInventoryAdjustmentLine), typeof(CashReceiptEventBankDepositFromInventoryAdjustmentLine));
            RegisterType(typeof(ICashReceiptEventBankDepositFromReceivePaymentLine), typeof(CashReceiptEventBankDepositFromReceivePaymentLine));
            RegisterType(typeof(ICashReceiptEventBankDepositFromPayRefundLine), typeof(CashReceiptEventBankDepositFromPayRefundLine));
            RegisterType(typeof(ICashReceiptEventBankDepositFromPayBillLine), typeof(CashReceiptEventBankDepositFromPayBillLine));
            RegisterType(typeof(ICashReceiptEventBankDepositFromReceiveRefundLine), typeof(CashReceiptEventBankDepositFromReceiveRefundLine));
            RegisterType(typeof(ICashReceiptEventBankDepositFromTransferMoneyLine), typeof(CashReceiptEventBankDepositFromTransferMoneyLine));
            // All three payment details interfaces map to the same PaymentDetailsVO class.
            RegisterType(typeof(IPaymentDetails), typeof(PaymentDetailsVO));
            RegisterType(typeof(ICardPaymentDetails), typeof(PaymentDetailsVO));
            RegisterType(typeof(IBankPaymentDetails), typeof(PaymentDetailsVO));
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="profile">The current <see cref="IProductProfile"/>.</param>
        public CashReceiptEventFactory(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// Factory method to create a new event by duplicating the specified original
        /// </summary>
        /// <param name="original">The original.</param>
        /// <returns></returns>
        public override ISAPICashReceiptEvent DuplicateItem(ISAPICashReceiptEvent original)
        {
            // The base copy covers the event itself. Lines are added below, and
            // ResetCachedProperties runs on the copy, not on the original.
            var duplicate = base.DuplicateItem(original);

            ResetCachedProperties(duplicate);
            // we have to do this as the relationship between an aggregate root and its associated lines is always one-way
            foreach (var originalLine in original.Lines)
            {                
                ICashReceiptEventLineBase duplicateLine;

                // The tests run in this order and the first match wins, so a line class that
                // implements several of these interfaces is duplicated as the earliest one listed.
                // A new line kind needs its own branch, or duplicating an event that contains it
                // throws NotSupportedException.
                if (originalLine is ICashReceiptEventLine)
                {
                    duplicateLine = GetNewLine();                   
                }
                else if (originalLine is ICashReceiptEventAdjustmentLine)
                {
                    duplicateLine = GetNewAdjustmentLine();
                }
                else if (originalLine is ICashReceiptEventFinanceChargeLine)
                {
                    duplicateLine = GetNewFinanceChargeLine();
                }
                else if (originalLine is ICashReceiptEventBankDepositFromCashReceiptLine)
                {
                    duplicateLine = GetNewBankDepositFromCashReceiptLine();
                }
                else if (originalLine is ICashReceiptEventBankDepositFromCashPaymentLine)
                {
                    duplicateLine = GetNewBankDepositFromCashPaymentLine();
                }
                else if (originalLine is ICashReceiptEventBankDepositFromSaleLine)
                {
                    duplicateLine = GetNewBankDepositFromSaleLine();
                }
                else if (originalLine is ICashReceiptEventBankDepositFromPurchaseLine)
                {
                    duplicateLine = GetNewBankDepositFromPurchaseLine();
                }
                else if (originalLine is ICashReceiptEventBankDepositFromGeneralAccountingLine)
                {
                    duplicateLine = GetNewBankDepositFromGeneralAccountingLine();
                }
                else if (originalLine is ICashReceiptEventBankDepositFromBuildItemLine)
                {
                    duplicateLine = GetNewBankDepositFromBuildItemLine();
                }
                else if (originalLine is ICashReceiptEventBankDepositFromInventoryAdjustmentLine)
                {
                    duplicateLine = GetNewBankDepositFromInventoryAdjustmentLine();
                }
                else if (originalLine is ICashReceiptEventBankDepositFromReceivePaymentLine)
                {
                    duplicateLine = GetNewBankDepositFromReceivePaymentLine();
                }
                else if (originalLine is ICashReceiptEventBankDepositFromPayRefundLine)
                {
                    duplicateLine = GetNewBankDepositFromPayRefundLine();
                }
                else if (originalLine is ICashReceiptEventBankDepositFromPayBillLine)
                {
                    duplicateLine = GetNewBankDepositFromPayBillLine();
                }
                else if (originalLine is ICashReceiptEventBankDepositFromReceiveRefundLine)
                {
                    duplicateLine = GetNewBankDepositFromReceiveRefundLine();
                }
                else if (originalLine is ICashReceiptEventBankDepositFromTransferMoneyLine)
                {
                    duplicateLine = GetNewBankDepositFromTransferMoneyLine();
                }
                else
                {
                    throw new System.NotSupportedException("Unsupported cash receipt line type.");
                }
                // The tax transaction is not left to this copy; it is assigned separately below.
                LinqEntityCopier.CopyValueTypes(duplicateLine, originalLine, false);
                // For a taxable original with a tax transaction, the duplicate receives the result
                // of Duplicate() on that transaction, not the original object. The casts require
                // the transaction to be an ISAPITaxTransaction and the new line to implement
                // ITaxableLine; otherwise an InvalidCastException is thrown.
                if (originalLine is ITaxableLine ottline && ottline.TaxTransaction != null)
                {
                    ISAPITaxTransaction taxTrans = ((ISAPITaxTransaction)ottline.TaxTransaction).Duplicate();
                    ((ITaxableLine)duplicateLine).TaxTransaction = taxTrans;
                }
                duplicate.Lines.Add(duplicateLine);
            }

            // The duplicate holds as many lines as the original, in the same order, because every
            // branch either adds exactly one line or throws.
            return duplicate;
        }

        /// <summary>
        /// Called only on the duplicate. Zeroing AllocatedAmount means no allocation carries over
        /// from the original, while the other copied values stay as they are.
        /// </summary>
        private void ResetCachedProperties(ISAPICashReceiptEvent duplicateEvent)
        {
            duplicateEvent.AllocatedAmount.Value = 0;//Duplicate event is not already allocated
                                                     //Foreign Currency Conversion Rate, Currency Code = want to keep this info from original for duplicate
        }

        /// <summary>
        /// Factory method to create a new CashReceiptEvent from the specified template
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>A new CashReceiptEvent</returns>
        public ISAPICashReceiptEvent GetNewItem(ISAPICashReceiptEventTemplate source)
        {
            // The event starts from the parameterless GetNewItem and is then filled from the
            // template.
            ISAPICashReceiptEvent retval = GetNewItem();

            InterfaceCopier.CopyReferenceAndValueType(retval, source);
            // SourceTemplateId links the new event back to the template it was built from.
            retval.SourceTemplateId = source.Id;
            // The template's TaxInclusiveAmounts value travels with the event as the
            // IsTaxInclusiveOnScreen property.
            retval.Properties.Add(EventPropertyKeys.IsTaxInclusiveOnScreen, new PropertyObject(source.TaxInclusiveAmounts));

            // Each template line yields one event line; an empty template yields an event with no
            // lines.
            foreach (var templateLine in source.Lines)
            {
                retval.Lines.Add(GetLineByType(templateLine));
            }

            return retval;
        }

        /// <summary>
        /// Returns a new line event based on type of the template line.
        /// </summary>
        /// <param name="templateLine">The template line.</param>
        /// <returns>A new line event.</returns>
        private ISAPICashReceiptEventLineBase GetLineByType(ICashReceiptEventLineTemplateBase templateLine)
        {
            ISAPICashReceiptEventLineBase retval;

            // Exact type comparison: only CashReceiptEventFinanceChargeLineTemplate itself gives a
            // finance charge line. Every other template line, whatever its class, becomes a plain
            // CashReceiptEventLine.
            if (templateLine.GetType() == typeof(CashReceiptEventFinanceChargeLineTemplate))
            {
                retval = GetNewFinanceChargeLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPICashReceiptEventFinanceChargeLine>(retval, templateLine);
                // AccountId is assigned explicitly after the copy in both branches, so the new
                // line always carries the template line's account.
                retval.AccountId = templateLine.AccountId;
            }
            else
            {
                retval = GetNewLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPICashReceiptEventLine>(retval, templateLine);
                retval.AccountId = templateLine.AccountId;
            }

            return retval;
        }

        /// <summary>
        /// Creates a new CashReceiptEventLine.
        /// </summary>
        /// <returns>A new line.</returns>
        public ISAPICashReceiptEventLine GetNewLine()
        {
            // Each GetNew method constructs a new, empty line on every call. DuplicateItem and
            // GetLineByType rely on this, so no line object is shared between two events.
            return new CashReceiptEventLine();
        }

        /// <summary>
        /// Creates a new CashReceiptEventFinanceChargeLine.
        /// </summary>
        /// <returns>A new line.</returns>
        public ISAPICashReceiptEventFinanceChargeLine GetNewFinanceChargeLine()
        {
            // Used both by DuplicateItem for finance charge originals and by GetLineByType for
            // finance charge line templates.
            return new CashReceiptEventFinanceChargeLine();
        }

        /// <summary>
        /// Creates a new CashReceiptEventAdjustmentLine.
        /// </summary>
        /// <returns>A new line.</returns>
        public ISAPICashReceiptEventAdjustmentLine GetNewAdjustmentLine()
        {
            // Used by DuplicateItem for ICashReceiptEventAdjustmentLine originals; GetLineByType
            // never produces this kind of line.
            return new CashReceiptEventAdjustmentLine();
        }

        /// <summary>
        /// Creates a new CashReceiptEventBankDepositFromCashReceiptLine.
        /// </summary>
        /// <returns>A new bank deposit line.</returns>
        public ICashReceiptEventBankDepositFromCashReceiptLine GetNewBankDepositFromCashReceiptLine()
        {
            // Within this class, the bank deposit methods are called only by DuplicateItem, one
            // for each bank deposit line interface it tests; GetLineByType never produces these
            // kinds.
            return new CashReceiptEventBankDepositFromCashReceiptLine();
        }

        /// <summary>
        /// Creates a new CashReceiptEventBankDepositFromCashPaymentLine.
        /// </summary>
        /// <returns>A new bank deposit line.</returns>
        public ICashReceiptEventBankDepositFromCashPaymentLine GetNewBankDepositFromCashPaymentLine()
        {
            return new CashReceiptEventBankDepositFromCashPaymentLine();
        }

        /// <summary>
        /// Creates a new CashReceiptEventBankDepositFromSaleLine.
        /// </summary>
        /// <returns>A new bank deposit line.</returns>
        public ICashReceiptEventBankDepositFromSaleLine GetNewBankDepositFromSaleLine()
        {
            return new CashReceiptEventBankDepositFromSaleLine();
        }

        /// <summary>
        /// Creates a new CashReceiptEventBankDepositFromPurchaseLine.
        /// </summary>
        /// <returns>A new bank deposit line.</returns>
        public ICashReceiptEventBankDepositFromPurchaseLine GetNewBankDepositFromPurchaseLine()
        {
            return new CashReceiptEventBankDepositFromPurchaseLine();
        }

        /// <summary>
        /// Creates a new CashReceiptEventBankDepositFromGeneralAccountingLine.
        /// </summary>
        /// <returns>A new bank deposit line.</returns>
        public ICashReceiptEventBankDepositFromGeneralAccountingLine GetNewBankDepositFromGeneralAccountingLine()
        {
            return new CashReceiptEventBankDepositFromGeneralAccountingLine();
        }

        /// <summary>
        /// Creates a new CashReceiptEventBankDepositFromBuildItemLine.
        /// </summary>
        /// <returns>A new bank deposit line.</returns>
        public ICashReceiptEventBankDepositFromBuildItemLine GetNewBankDepositFromBuildItemLine()
        {
            return new CashReceiptEventBankDepositFromBuildItemLine();
        }

        /// <summary>
        /// Creates a new CashReceiptEventBankDepositFromInventoryAdjustmentLine.
        /// </summary>
        /// <returns>A new bank deposit line.</returns>
        public ICashReceiptEventBankDepositFromInventoryAdjustmentLine GetNewBankDepositFromInventoryAdjustmentLine()
        {
            return new CashReceiptEventBankDepositFromInventoryAdjustmentLine();
        }

        /// <summary>
        /// Creates a new CashReceiptEventBankDepositFromReceivePaymentLine.
        /// </summary>
        /// <returns>A new bank deposit line.</returns>
        public ICashReceiptEventBankDepositFromReceivePaymentLine GetNewBankDepositFromReceivePaymentLine()
        {
            return new CashReceiptEventBankDepositFromReceivePaymentLine();
        }

        /// <summary>
        /// Creates a new CashReceiptEventBankDepositFromPayRefundLine.
        /// </summary>
        /// <returns>A new bank deposit line.</returns>
        public ICashReceiptEventBankDepositFromPayRefundLine GetNewBankDepositFromPayRefundLine()
        {
            return new CashReceiptEventBankDepositFromPayRefundLine();
        }

        /// <summary>
        /// Creates a new CashReceiptEventBankDepositFromPayBillLine.
        /// </summary>
        /// <returns>A new bank deposit line.</returns>
        public ICashReceiptEventBankDepositFromPayBillLine GetNewBankDepositFromPayBillLine()
        {
            return new CashReceiptEventBankDepositFromPayBillLine();
        }

        /// <summary>
        /// Creates a new CashReceiptEventBankDepositFromReceiveRefundLine.
        /// </summary>
        /// <returns>A new bank deposit line.</returns>
        public ICashReceiptEventBankDepositFromReceiveRefundLine GetNewBankDepositFromReceiveRefundLine()
        {
            return new CashReceiptEventBankDepositFromReceiveRefundLine();
        }

        /// <summary>
        /// Creates a new CashReceiptEventBankDepositFromTransferMoneyLine.
        /// </summary>
        /// <returns>A new bank deposit line.</returns>
        public ICashReceiptEventBankDepositFromTransferMoneyLine GetNewBankDepositFromTransferMoneyLine()
        {
            // This is the last kind tested before DuplicateItem throws. A new bank deposit kind
            // needs its own method here, a registration in the static constructor and a branch
            // there.
            return new CashReceiptEventBankDepositFromTransferMoneyLine();
        }
    }
}
