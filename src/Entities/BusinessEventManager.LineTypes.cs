/*
 * Turns one dynamically typed line record into a concrete business event line: the record's
 * numeric Type picks a line class, and that class's CreateFromDynamic factory gets the same record
 * and tax transaction. The method is static and protected, so manager subclasses can call it as a
 * factory when they build events from untyped template data. The cases cover sales, sales return,
 * banking and purchase flows. A type code with no case raises HuxleyApplicationException instead
 * of producing a line. Because the argument is dynamic, member lookup, overload choice and the
 * conversion of the result to BusinessEventLine all happen at runtime.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Linq;
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.BusinessLayer.API.Managers;
    using VALNEVIK.Huxley.BusinessLayer.Core;

    /// <summary>
    /// Business Event Manager
    /// </summary>
    /// <typeparam name="TInterface">IBusinessEventBase</typeparam>
    /// <typeparam name="TEntity">BusinessEvent or an interface inherited from BusinessEvent</typeparam>
    public abstract partial class BusinessEventManager<TInterface, TEntity> : HierarchicalBusinessObjectManager<TInterface, TEntity, BusinessEvent>, IBusinessEventManager<TInterface>, IBusinessObjectManager<TInterface>, IBusinessObjectManagerBase
        where TInterface : IBusinessEventBase, IBusinessObject
        where TEntity : BusinessEvent, TInterface, new()
    {
        /// <summary>
        /// Create dynamic business event line types.
        /// </summary>
        /// <param name="businessEventLine">The dynamic business event line to act as a template</param>
        /// <param name="taxTransaction">Tax Transation to use for line creation</param>
        /// <returns>Created BusinessEventLine</returns>
        protected static BusinessEventLine CreateDynamicBusinessEventLineTypes(dynamic businessEventLine, TaxTransaction taxTransaction)
        {
            // Type is read through dynamic member access, so a record without a Type member fails
            // at runtime with a binder exception before any case is tried. Convert.ToInt32 accepts
            // numbers or numeric strings: a Type of 32, 32L or "32" all become 32. A non-numeric
            // string throws FormatException, and a value outside the Int32 range throws
            // OverflowException. The cast to the enum does not check that the value is defined, so
            // an unknown number such as 9999 passes the cast and reaches the default branch.
            switch ((BusinessEventLineType)Convert.ToInt32(businessEventLine.Type))
            {
                // Sales Flows
                case BusinessEventLineType.SaleEvent:
                    // Because businessEventLine is dynamic, this call is bound at runtime. The
                    // CreateFromDynamic overload is chosen from the record's runtime type, and the
                    // result is converted to BusinessEventLine at runtime. A factory whose result
                    // is not a BusinessEventLine therefore fails here when the line is built, not
                    // at compile time. The same holds for every case below. Each case returns
                    // directly, so no case falls through to the next.
                    return SaleEventLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.SaleEventFreight:
                    // Freight, header, historical, item, miscellaneous, professional and subtotal
                    // sale lines each map to their own class with the same two arguments. When
                    // adding a type, add both an enum member and a case here, or the new value is
                    // rejected by the default branch.
                    return SaleEventFreightLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.SaleEventHeader:
                    return SaleEventHeaderLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.SaleEventHistorical:
                    return SaleEventHistoricalLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.SaleEventItem:
                    return SaleEventItemLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.SaleEventMiscellaneous:
                    return SaleEventMiscellaneousLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.SaleEventProfessional:
                    return SaleEventProfessionalLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.SaleEventSubTotal:
                    return SaleEventSubTotalLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.SaleEventTimeBilling:
                    // Time billing has a case only on the sales side; the purchase group below has
                    // no matching member.
                    return SaleEventTimeBillingLine.CreateFromDynamic(businessEventLine, taxTransaction);

                // Sales Return Flows
                case BusinessEventLineType.PayRefundForSaleEvent:
                    // Both sales return types pass the same record and tax transaction through
                    // unchanged; only the class that receives them differs.
                    return PayRefundForSaleEventLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.SettleSaleReturnToSaleEvent:
                    return SettleSaleReturnToSaleEventLine.CreateFromDynamic(businessEventLine, taxTransaction);

                // Banking Flows
                case BusinessEventLineType.CashPaymentEvent:
                    // Plain cash payments and receipts come first. Adjustment and finance charge
                    // variants follow, each with its own line class.
                    return CashPaymentEventLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashReceiptEvent:
                    return CashReceiptEventLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashReceiptEventAdjustment:
                    return CashReceiptEventAdjustmentLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashReceiptEventFinanceCharge:
                    return CashReceiptEventFinanceChargeLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashReceiptEventBankDeposit:
                    // Each bank deposit case is keyed by the flow the deposited money came from.
                    // Cash receipts, cash payments, sales, purchases, general accounting, builds,
                    // inventory adjustments, payments, refunds, bills and transfers each map to
                    // their own class.
                    return CashReceiptEventBankDepositLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashReceiptEventBankDepositFromCashReceipt:
                    return CashReceiptEventBankDepositFromCashReceiptLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashReceiptEventBankDepositFromCashPayment:
                    return CashReceiptEventBankDepositFromCashPaymentLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashReceiptEventBankDepositFromSale:
                    return CashReceiptEventBankDepositFromSaleLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashReceiptEventBankDepositFromPurchase:
                    return CashReceiptEventBankDepositFromPurchaseLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashReceiptEventBankDepositFromGeneralAccounting:
                    return CashReceiptEventBankDepositFromGeneralAccountingLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashReceiptEventBankDepositFromBuildItem:
                    return CashReceiptEventBankDepositFromBuildItemLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashReceiptEventBankDepositFromInventoryAdjustment:
                    return CashReceiptEventBankDepositFromInventoryAdjustmentLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashReceiptEventBankDepositFromReceivePayment:
                    return CashReceiptEventBankDepositFromReceivePaymentLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashReceiptEventBankDepositFromPayRefundEvent:
                    // The enum member ends in Event but the class name does not, so match this
                    // pair by the case and not by a name pattern.
                    return CashReceiptEventBankDepositFromPayRefundLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashReceiptEventBankDepositFromPayBill:
                    return CashReceiptEventBankDepositFromPayBillLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashReceiptEventBankDepositFromReceiveRefund:
                    return CashReceiptEventBankDepositFromReceiveRefundLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashReceiptEventBankDepositFromTransferMoney:
                    return CashReceiptEventBankDepositFromTransferMoneyLine.CreateFromDynamic(businessEventLine, taxTransaction);

                // These build, transfer, receive payment, general accounting and refund cases sit
                // under the banking heading, but they are dispatched exactly like the others.
                // Their position in the switch has no effect on the result.
                case BusinessEventLineType.BuildItemEvent:
                    return BuildItemEventLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.TransferMoneyEvent:
                    return TransferMoneyEventLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.ReceivePaymentToSaleEvent:
                    // Payments applied to a sale event and to a sale order are separate types,
                    // each with its own line class.
                    return ReceivePaymentToSaleEventLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.ReceivePaymentToSaleOrder:
                    return ReceivePaymentToSaleOrderLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.GeneralAccountingEvent:
                    return GeneralAccountingEventLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.ReceiveRefundForPurchaseEvent:
                    return ReceiveRefundForPurchaseEventLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashPaymentEventElectronicPaymentFromPayBill:
                    // The electronic payment variants are keyed by their source: bills, cash
                    // payments, employee payments and liabilities. Adjustment and finance charge
                    // lines for cash payments sit among them.
                    return CashPaymentEventElectronicPaymentFromPayBillLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashPaymentEventElectronicPaymentFromCashPayment:
                    return CashPaymentEventElectronicPaymentFromCashPaymentLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashPaymentEventAdjustment:
                    return CashPaymentEventAdjustmentLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashPaymentEventElectronicPaymentFromEmployeePayment:
                    return CashPaymentEventElectronicPaymentFromEmployeePaymentLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashPaymentEventElectronicPaymentFromPayLiability:
                    return CashPaymentEventElectronicPaymentFromPayLiabilityLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.CashPaymentEventFinanceCharge:
                    return CashPaymentEventFinanceChargeLine.CreateFromDynamic(businessEventLine, taxTransaction);

                // Purchase Flows
                case BusinessEventLineType.PurchaseEvent:
                    // The purchase group mirrors the sales group: event, freight, header,
                    // historical, item, miscellaneous, professional and subtotal, each mapped to a
                    // purchase line class.
                    return PurchaseEventLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.PurchaseEventFreight:
                    return PurchaseEventFreightLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.PurchaseEventHeader:
                    return PurchaseEventHeaderLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.PurchaseEventHistorical:
                    return PurchaseEventHistoricalLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.PurchaseEventItem:
                    return PurchaseEventItemLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.PurchaseEventMiscellaneous:
                    return PurchaseEventMiscellaneousLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.PurchaseEventProfessional:
                    return PurchaseEventProfessionalLine.CreateFromDynamic(businessEventLine, taxTransaction);

                case BusinessEventLineType.PurchaseEventSubTotal:
                    return PurchaseEventSubTotalLine.CreateFromDynamic(businessEventLine, taxTransaction);

                // This branch is reached by any value with no case above, including enum members
                // that are defined but not handled and numbers that are not enum members at all.
                // It throws instead of returning null, so callers never receive an empty line for
                // an unknown type.
                default: throw new HuxleyApplicationException("Incorrect type found from search");
            }
        }
    }
}
