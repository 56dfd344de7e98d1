/*
 * Works out the exchange-rate gain or loss caused by foreign-currency payment and settlement
 * events and writes it onto the event's lines. The four public entry points are thin wrappers. The
 * sales and purchases entry points go to ProcessEventVoucherGainOrLoss, the credit-note and
 * debit-note entry points go to ProcessGainLossForNegativeEventVoucher, and each wrapper fixes the
 * service and voucher types that are used. The event's interface type is mapped to a
 * GainLossDeterminant, which picks the sign convention: the pay-side kinds (bill, purchase return,
 * refund paid) are the mirror of the receive-side kinds. For each line, the gain or loss is a rate
 * difference plus, when the voucher is about to close, a rounding difference. The default currency
 * gain/loss account is looked up into an instance field just before lines are written, so that
 * field must be filled first.
 */
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Entities.Events;
using VALNEVIK.Huxley.API.Services.Accounting;
using VALNEVIK.Huxley.API.Services.Core;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
    public class GainOrLossAllocator
    {
        /// <summary>
        /// Supplies the application used to create every service this class calls (event voucher
        /// services and default account settings).
        /// </summary>
        private readonly Services.API.Core.ISAPICompanyFile _companyFile;

        /// <summary>
        /// Filled by GetCurrencyGainLossAccountId at the start of each processing path and copied
        /// onto every line that gets a non-zero gain or loss; its value carries over between calls
        /// on the same instance.
        /// </summary>
        private int _gainLossAccountId;

        /// <summary>
        /// Only stores the company file; services are created from it on each call and not cached.
        /// </summary>
        public GainOrLossAllocator(Services.API.Core.ISAPICompanyFile companyFile)
        {
            _companyFile = companyFile;
        }

        public void ProcessSalesGainOrLoss<TIBusObj, TBusObj, TSAPIInterface, TIBusObjLine, TBusObjLine, TSAPIInterfaceLine, TBusObjLineBase>(TBusObj businessObject, IDictionary<int, IEnumerable<IJournalTransaction>> journalTransactions = null)
            where TBusObj : BaseTransferEvent, IBaseTransferEventBase, ILineCollection, TSAPIInterface
            where TSAPIInterface : TIBusObj, ICloneable<TSAPIInterface>
            where TBusObjLine : class, IAmountsLine, IGainLossInfoProvider, IBusinessEventLineToTransactionEvent, TSAPIInterfaceLine
            where TSAPIInterfaceLine : TIBusObjLine, ICloneable<TSAPIInterfaceLine>
            where TBusObjLineBase : class, TIBusObjLine, TSAPIInterfaceLine
        {
            ProcessEventVoucherGainOrLoss<TIBusObj, TBusObj, TSAPIInterface, TIBusObjLine, TBusObjLine, TSAPIInterfaceLine, TBusObjLineBase, ISaleEventService, ISaleEvent>(businessObject, journalTransactions);
        }

        public void ProcessGainLossForCreditNote<TIBusObj, TBusObj, TSAPIInterface, TIBusObjLine, TBusObjLine, TSAPIInterfaceLine, TBusObjLineBase>(TBusObj businessObject)
            where TBusObj : BaseTransferEvent, IBaseTransferEventBase, IBaseTransferEventToNegativeEventVoucher, ILineCollection, TSAPIInterface
            where TSAPIInterface : TIBusObj, ICloneable<TSAPIInterface>
            where TBusObjLine : class, IAmountsLine, IGainLossInfoProvider, IBusinessEventLineToTransactionEvent, TSAPIInterfaceLine
            where TSAPIInterfaceLine : TIBusObjLine, ICloneable<TSAPIInterfaceLine>
            where TBusObjLineBase : class, TIBusObjLine, TSAPIInterfaceLine
        {
            ProcessGainLossForNegativeEventVoucher<TIBusObj, TBusObj, TSAPIInterface, TIBusObjLine, TBusObjLine, TSAPIInterfaceLine, TBusObjLineBase, ISaleEventService, ISaleEvent>(businessObject);
        }

        public void ProcessPurchasesGainOrLoss<TIBusObj, TBusObj, TSAPIInterface, TIBusObjLine, TBusObjLine, TSAPIInterfaceLine, TBusObjLineBase>(TBusObj businessObject, IDictionary<int, IEnumerable<IJournalTransaction>> journalTransactions = null)
           where TBusObj : BaseTransferEvent, IBaseTransferEventBase, ILineCollection, TSAPIInterface
           where TSAPIInterface : TIBusObj, ICloneable<TSAPIInterface>
           where TBusObjLine : class, IAmountsLine, IGainLossInfoProvider, IBusinessEventLineToTransactionEvent, TSAPIInterfaceLine
           where TSAPIInterfaceLine : TIBusObjLine, ICloneable<TSAPIInterfaceLine>
           where TBusObjLineBase : class, TIBusObjLine, TSAPIInterfaceLine
        {
            ProcessEventVoucherGainOrLoss<TIBusObj, TBusObj, TSAPIInterface, TIBusObjLine, TBusObjLine, TSAPIInterfaceLine, TBusObjLineBase, IPurchaseEventService, IPurchaseEvent>(businessObject, journalTransactions);
        }

        public void ProcessGainLossForDebitNote<TIBusObj, TBusObj, TSAPIInterface, TIBusObjLine, TBusObjLine, TSAPIInterfaceLine, TBusObjLineBase>(TBusObj businessObject)
            where TBusObj : BaseTransferEvent, IBaseTransferEventBase, IBaseTransferEventToNegativeEventVoucher, ILineCollection, TSAPIInterface
            where TSAPIInterface : TIBusObj, ICloneable<TSAPIInterface>
            where TBusObjLine : class, IAmountsLine, IGainLossInfoProvider, IBusinessEventLineToTransactionEvent, TSAPIInterfaceLine
            where TSAPIInterfaceLine : TIBusObjLine, ICloneable<TSAPIInterfaceLine>
            where TBusObjLineBase : class, TIBusObjLine, TSAPIInterfaceLine
        {
            ProcessGainLossForNegativeEventVoucher<TIBusObj, TBusObj, TSAPIInterface, TIBusObjLine, TBusObjLine, TSAPIInterfaceLine, TBusObjLineBase, IPurchaseEventService, IPurchaseEvent>(businessObject);
        }

        internal void ProcessEventVoucherGainOrLoss<TIBusObj, TBusObj, TSAPIInterface, TIBusObjLine, TBusObjLine, TSAPIInterfaceLine, TBusObjLineBase, TService, TServiceAggregateRoot>(TBusObj businessObject, IDictionary<int, IEnumerable<IJournalTransaction>> journalTransactions = null)
            where TBusObj : BaseTransferEvent, IBaseTransferEventBase, ILineCollection, TSAPIInterface
            where TSAPIInterface : TIBusObj, ICloneable<TSAPIInterface>
            where TBusObjLine : class, IAmountsLine, IGainLossInfoProvider, IBusinessEventLineToTransactionEvent, TSAPIInterfaceLine
            where TSAPIInterfaceLine : TIBusObjLine, ICloneable<TSAPIInterfaceLine>
            where TBusObjLineBase : class, TIBusObjLine, TSAPIInterfaceLine
            where TService : class, IBusinessObjectService<TServiceAggregateRoot>
            where TServiceAggregateRoot : class, IAggregateRoot, IForeignCurrencyDetails, IEventVoucher
        {
            // Only new, non-reversal events in a foreign currency are handled; anything else
            // leaves the lines untouched.
            if (businessObject == null || !ShouldProcessGainOrLoss

                   (businessObject.ForeignCurrencyId, businessObject.IsReversal, businessObject.IsNew))
                return;

            // Unsupported event interfaces map to Unknown and end processing here, before any
            // service is created or any line is cleared.
            var gainLossDeterminant = MapToGainLossDeterminant<TIBusObj, TSAPIInterface>();

            if (gainLossDeterminant == GainLossDeterminant.Unknown)
                return;

            // The 'as' cast gives null when Lines is not this exact tracking collection type, and
            // the method then does nothing.
            var entityTrackingList = businessObject.Lines as EntityTrackingCollection<TIBusObjLine, TSAPIInterfaceLine, TBusObjLineBase>;

            if (entityTrackingList == null)
                return;

            var service = _companyFile.Application.CreateService<TService>(_companyFile);

            // OfType keeps only lines that carry gain/loss and transaction-event data; other line
            // types in the collection are ignored.
            var lines = entityTrackingList.OfType<TBusObjLine>().ToList();
            if (lines.Any())
            {
                // Looked up only when there are lines, because it throws
                // HuxleyApplicationException when no currency gain/loss account is configured.
                _gainLossAccountId = GetCurrencyGainLossAccountId();
                // All referenced vouchers are fetched in one call and matched per line below by
                // Id.
                var transactionEventIds = lines.Select(a => a.TransactionEventId).ToList();
                var transactions = service.GetMultipleItemsById(transactionEventIds).ToList();
                var transactionLines = new List<Tuple<IGainLossInfoProvider, GainLossHelperModel>>();

                foreach (var line in lines)
                {
                    // Clearing first matters because SetBusinessEventLineGainLoss adds to any
                    // existing amount; without this, running the calculation again would count the
                    // gain or loss twice.
                    line.GainLossAccountId = null;
                    line.GainLossAmount = null;
                    var transaction = transactions.FirstOrDefault(a => a.Id == line.TransactionEventId);

                    // A line whose voucher was not returned keeps its cleared values and gets no
                    // gain or loss.
                    if (transaction == null)
                        continue;

                    // A voucher with no stored rate is treated as rate 1, so its base and foreign
                    // amounts are the same.
                    decimal actualExchangeRate = transaction.CurrencyExchangeRate ?? 1;

                    decimal recapPaidToDate;
                    decimal recapPaidToDateForeign;

                    // Paid-to-date is taken from the voucher and then raised by any discount
                    // journal line for this voucher, so rounding is judged against what is really
                    // settled; PaidToDate must have a value here.
                    ApplyDiscountsForRecap(journalTransactions, line.TransactionEventId, gainLossDeterminant, transaction.PaidToDate.Value, transaction.PaidToDateForeign, out recapPaidToDate, out recapPaidToDateForeign);

                    // The arguments are the line's foreign amount, the voucher's foreign total
                    // including tax, the line's foreign amount converted at the voucher rate and
                    // rounded, that rate, the line's base amount, and the discount-adjusted
                    // paid-to-date values. For example, 150 foreign at rate 1.5 gives 100.
                    // line.Amount must have a value.
                    GainLossHelperModel gainLossHelperModel = new GainLossHelperModel(line.AmountForeign ?? 0, transaction.AmountForeign.GetValueOrDefault() + transaction.EffectiveTaxAmountForeign, ((line.AmountForeign ?? 0) / actualExchangeRate).Round(), actualExchangeRate, line.Amount.Value, recapPaidToDate, recapPaidToDateForeign);

                    transactionLines.Add(new Tuple<IGainLossInfoProvider, GainLossHelperModel>(line, gainLossHelperModel));
                }

                // Every model is built before any gain or loss is written, so all lines are
                // handled in one pass with the same determinant.
                ApplyGainOrLossOnLines(transactionLines, gainLossDeterminant);
            }
        }

        private void ProcessGainLossForNegativeEventVoucher<TIBusObj, TBusObj, TSAPIInterface, TIBusObjLine, TBusObjLine, TSAPIInterfaceLine, TBusObjLineBase, TService, TServiceAggregateRoot>(TBusObj businessObject)
            where TBusObj : BaseTransferEvent, IBaseTransferEventBase, IBaseTransferEventToNegativeEventVoucher, ILineCollection, TSAPIInterface
            where TSAPIInterface : TIBusObj, ICloneable<TSAPIInterface>
            where TBusObjLine : class, IGainLossInfoProvider, IBusinessEventLineToTransactionEvent, TSAPIInterfaceLine
            where TSAPIInterfaceLine : TIBusObjLine, ICloneable<TSAPIInterfaceLine>
            where TBusObjLineBase : class, TIBusObjLine, TSAPIInterfaceLine
            where TService : class, IBusinessObjectService<TServiceAggregateRoot>
            where TServiceAggregateRoot : class, IAggregateRoot, IForeignCurrencyDetails, IEventVoucher
        {
            if (businessObject == null || !ShouldProcessGainOrLoss(businessObject.ForeignCurrencyId, businessObject.IsReversal, businessObject.IsNew))
                return;

            // A missing TransactionEventId becomes 0, and the voucher is fetched by that id; the
            // result is used without a null check.
            var negativeEventVoucher = _companyFile.Application.CreateService<TService>(_companyFile).GetItemById(businessObject.TransactionEventId.GetValueOrDefault());

            // Gain or loss is booked only when this application closes the negative voucher. For
            // example, a foreign total of 100 with paid-to-date 160 and an application of 60
            // closes it.
            if (!IsNegativeEventVoucherGoingToClose(negativeEventVoucher.AmountForeign.GetValueOrDefault() + negativeEventVoucher.EffectiveTaxAmountForeign, businessObject.AmountForeign.GetValueOrDefault(), negativeEventVoucher.PaidToDateForeign))
                return;
            // Computes the base-currency difference between what was recorded and the voucher's
            // full amount; see GetNegativeEventVoucherGainLoss.
            var gainLossValue = GetNegativeEventVoucherGainLoss<TIBusObj, TBusObj, TSAPIInterface, TServiceAggregateRoot>(businessObject, negativeEventVoucher);

            //Gain/Loss value is zero
            if (gainLossValue == 0)
                return;

            var entityTrackingList = businessObject.Lines as EntityTrackingCollection<TIBusObjLine, TSAPIInterfaceLine, TBusObjLineBase>;
            if (entityTrackingList == null)
                return;

            // Only the first matching line gets the whole gain or loss; there is no split across
            // lines.
            var businessEventLine = entityTrackingList.AsQueryable().OfType<TBusObjLine>().FirstOrDefault();

            if (businessEventLine != null)
            {
                // The account is looked up only in this branch, so a missing gain/loss account
                // throws only when there is a line that carries gain/loss.
                _gainLossAccountId = GetCurrencyGainLossAccountId();
                SetBusinessEventLineGainLoss(businessEventLine, gainLossValue);
                return;
            }

            // With no gain/loss line, the value is added straight into the first order line's
            // AmountValue instead, and no gain/loss account is used.
            var orderLine = entityTrackingList.OfType<IOrderLineToOrderVoucher>().FirstOrDefault();
            if (orderLine != null)
                orderLine.AmountValue += gainLossValue;
        }

        /// <summary>
        /// Returns 0 unless the voucher closes, and also for any determinant other than the two
        /// return settlements.
        /// </summary>
        public decimal GetNegativeEventVoucherGainLoss<TIBusObj, TBusObj, TSAPIInterface, TServiceAggregateRoot>(TBusObj businessObject, TServiceAggregateRoot negativeEventVoucher)
            where TBusObj : BaseTransferEvent, IBaseTransferEventBase, ILineCollection, IForeignCurrencyDetails, TSAPIInterface
            where TSAPIInterface : TIBusObj, ICloneable<TSAPIInterface>
            where TServiceAggregateRoot : class, IAggregateRoot, IForeignCurrencyDetails, IEventVoucher
        {
            if (!IsNegativeEventVoucherGoingToClose(negativeEventVoucher.AmountForeign.GetValueOrDefault() + negativeEventVoucher.EffectiveTaxAmountForeign, businessObject.AmountForeign.GetValueOrDefault(), negativeEventVoucher.PaidToDateForeign))
                return 0;

            // oldBase is the voucher's paid-to-date in base currency minus this event's base
            // amount; newBase is the voucher's base total including tax. For example, 150 - 48
            // gives 102 against 100.
            var oldBase = negativeEventVoucher.PaidToDate.Value - businessObject.Amount.Value;
            var newBase = negativeEventVoucher.Amount.Value + negativeEventVoucher.EffectiveTaxAmount.Value;

            var gainLossDeterminant = MapToGainLossDeterminant<TIBusObj, TSAPIInterface>();
            decimal gainLossValue = 0;

            // The two return kinds take opposite signs. With oldBase 102 and newBase 100, a
            // purchase return gives -2 and a sale return gives +2.
            if (gainLossDeterminant == GainLossDeterminant.SettlePurchaseReturn)
                gainLossValue = newBase - oldBase;
            else if (gainLossDeterminant == GainLossDeterminant.SettleSaleReturn)
                gainLossValue = oldBase - newBase;

            return gainLossValue;
        }

        private void ApplyGainOrLossOnLines(IList<Tuple<IGainLossInfoProvider, GainLossHelperModel>> transactionLines, GainLossDeterminant gainLossDeterminant)
        {
            transactionLines.ForEach(line => SetGainOrLoss(line.Item1, line.Item2, gainLossDeterminant));
        }

        /// <summary>
        /// Both parts are added and written in one call, so if they cancel out to zero the line is
        /// left unchanged.
        /// </summary>
        private void SetGainOrLoss(IGainLossInfoProvider line, GainLossHelperModel gainLossHelperModel, GainLossDeterminant gainLossDeterminant)
        {
            // For a determinant that matches no case the result is null, and it counts as 0 in the
            // sum below.
            var rateGainLoss = GetRateGainLoss(gainLossHelperModel, gainLossDeterminant);
            var roundingGainLoss = GetRoundingGainLoss(gainLossHelperModel, gainLossDeterminant);

            SetBusinessEventLineGainLoss(line, rateGainLoss.GetValueOrDefault() + roundingGainLoss.GetValueOrDefault());
        }

        /// <summary>
        /// The rate part is the gap between the two base amounts in the model, signed by direction.
        /// With 98 and 100, PayBill gives 98 - 100 = -2 and ReceivePayment gives +2.
        /// </summary>
        internal decimal? GetRateGainLoss(GainLossHelperModel gainLossHelperModel, GainLossDeterminant gainLossDeterminant)
        {
            decimal? rateGainLoss = null;

            switch (gainLossDeterminant)
            {
                case GainLossDeterminant.PayBill:
                case GainLossDeterminant.SettlePurchaseReturn:
                case GainLossDeterminant.PayRefund:
                    rateGainLoss = gainLossHelperModel.OriginalTransactionAmount - gainLossHelperModel.ActualTransactionAmount;
                    break;

                case GainLossDeterminant.ReceiveRefund:
                case GainLossDeterminant.ReceivePayment:
                case GainLossDeterminant.SettleSaleReturn:
                    rateGainLoss = gainLossHelperModel.ActualTransactionAmount - gainLossHelperModel.OriginalTransactionAmount;
                    break;
            }

            return rateGainLoss;
        }

        /// <summary>
        /// Gives a value only on the payment that closes the voucher; earlier partial payments get
        /// null, which counts as 0.
        /// </summary>
        internal decimal? GetRoundingGainLoss(GainLossHelperModel gainLossHelperModel, GainLossDeterminant gainLossDeterminant)
        {
            decimal? roundingGainLoss = null;

            // A null PaidToDateForeign makes the comparison false, so no rounding part is added.
            if (IsEventVoucherGoingToClose(gainLossHelperModel.EventAmountForeign, gainLossHelperModel.TransactionAmountForeign, gainLossHelperModel.PaidToDateForeign))
            {
                // Compares the base amount paid in total, including this line, with the voucher's
                // foreign total converted at its rate. For example, PaidToDate 60 plus 40.5 makes
                // 100.5, and 150 / 1.5 makes 100.
                var transactionAmount = gainLossHelperModel.PaidToDate + gainLossHelperModel.OriginalTransactionAmount;
                var eventVoucherAmount = (gainLossHelperModel.EventAmountForeign / gainLossHelperModel.OriginalTransactionExchangeRate).Round();
                switch (gainLossDeterminant)
                {
                    case GainLossDeterminant.PayBill:
                    case GainLossDeterminant.SettlePurchaseReturn:
                    case GainLossDeterminant.PayRefund:
                        // With the numbers above, PayBill gives 100 - 100.5 = -0.5, and
                        // receive-side kinds give +0.5.
                        roundingGainLoss = eventVoucherAmount - transactionAmount;
                        break;

                    case GainLossDeterminant.ReceiveRefund:
                    case GainLossDeterminant.ReceivePayment:
                    case GainLossDeterminant.SettleSaleReturn:
                        roundingGainLoss = transactionAmount - eventVoucherAmount;
                        break;
                }
            }

            return roundingGainLoss;
        }

        /// <summary>
        /// Adds gainLossAmount to any amount already on the line. For example, existing 1.5 plus
        /// -1.5 comes to zero, so both fields are cleared rather than left holding an account with
        /// a 0 amount.
        /// </summary>
        private void SetBusinessEventLineGainLoss<T>(T paymentLine, decimal gainLossAmount) where T : IGainLossInfoProvider
        {
            // A zero amount changes nothing, not even the account id.
            if (gainLossAmount == 0)
                return;

            if (paymentLine.GainLossAmount.GetValueOrDefault() + gainLossAmount == 0)
            {
                paymentLine.GainLossAccountId = null;
                paymentLine.GainLossAmount = null;
            }
            else
            {
                // _gainLossAccountId is whatever the last lookup in this instance stored. It is
                // assigned in ProcessEventVoucherGainOrLoss and ProcessGainLossForNegativeEventVoucher
                // before the lines are processed.
                paymentLine.GainLossAccountId = _gainLossAccountId;
                paymentLine.GainLossAmount = (paymentLine.GainLossAmount ?? 0) + gainLossAmount;
            }
        }

        /// <summary>
        /// All three conditions must hold: a foreign currency is set, the event is new, and it is
        /// not a reversal.
        /// </summary>
        internal bool ShouldProcessGainOrLoss(int? foreignCurrencyId, bool isReversal, bool isNew)
        {
            return foreignCurrencyId.HasValue && isNew && !isReversal;
        }

        /// <summary>
        /// Checks if the event voucher to a transaction is going to close.
        /// </summary>
        static bool IsEventVoucherGoingToClose(decimal eventAmountForeign, decimal? amountForeignToApply, decimal? paidToDateForeign)
        {
            // If either nullable argument is null the sum is null, and the comparison is false.
            return eventAmountForeign == (paidToDateForeign + amountForeignToApply);
        }

        /// <summary>
        /// Same as IsEventVoucherGoingToClose but subtracts the application, as used for credit and
        /// debit notes; a null argument again gives false.
        /// </summary>
        static bool IsNegativeEventVoucherGoingToClose(decimal eventAmountForeign, decimal? amountForeignToApply, decimal? paidToDateForeign)
        {
            return eventAmountForeign == (paidToDateForeign - amountForeignToApply);
        }

        /// <summary>
        /// Both outputs start as the voucher's values and change only when a discount journal line
        /// is found for this voucher. For example, paid 200 plus a discount of 5 gives 205.
        /// </summary>
        internal void ApplyDiscountsForRecap(IDictionary<int, IEnumerable<IJournalTransaction>> journalTransactions, int transactionEventId, GainLossDeterminant adjustmentDeterminant, decimal aggregateRootPaidTodate, decimal aggregateRootPaidTodateForeign,
            out decimal paidTodate, out decimal paidTodateForeign)
        {
            paidTodate = aggregateRootPaidTodate;
            paidTodateForeign = aggregateRootPaidTodateForeign;

            // A missing dictionary or no entry for this voucher leaves the paid-to-date values as
            // they were.
            if (journalTransactions == null)
                return;

            if (!journalTransactions.ContainsKey(transactionEventId))
                return;

            int discountAccountId = 0;
            IJournalLine[] discountLines;
            IJournalLine discountLine;

            // Only ReceivePayment and SettleSaleReturn use the sales discount account, and only
            // PayBill and SettlePurchaseReturn use the purchases one; refunds keep 0 and return
            // below.
            if (adjustmentDeterminant == GainLossDeterminant.ReceivePayment || adjustmentDeterminant == GainLossDeterminant.SettleSaleReturn)
            {
                discountAccountId = GetSalesDiscountAccountId()?.AccountId ?? 0;
            }
            else if (adjustmentDeterminant == GainLossDeterminant.PayBill || adjustmentDeterminant == GainLossDeterminant.SettlePurchaseReturn)
            {
                discountAccountId = GetPurchasesDiscountAccountId()?.AccountId ?? 0;
            }

            // Also reached when the default setting or its AccountId is null, since both fall back
            // to 0.
            if (discountAccountId == 0)
                return;

            // Gathers lines posted to the discount account from every journal transaction recorded
            // for this voucher.
            discountLines = journalTransactions[transactionEventId].SelectMany(a => a.JournalLines.Where(jl => jl.AccountId == discountAccountId)).
                ToArray();

            if (!discountLines.Any())
                return;

            // Only the first discount line is added, even when several match; its Amount must have
            // a value.
            discountLine = discountLines.First();

            // Adjusting Paid to date for discounts
            paidTodate = paidTodate + discountLine.Amount.Value;
            paidTodateForeign = paidTodateForeign + discountLine.AmountForeign;
        }

        /// <summary>
        /// Returns the whole default-account setting, not an id; the caller handles a null result
        /// with '?.'.
        /// </summary>
        private IDefaultAccountSetting GetSalesDiscountAccountId()
        {
            return _companyFile.Application.CreateService<IDefaultAccountSettingsService>(_companyFile).GetDefaultAccount(DefaultAccountSettingType.SalesDiscount);
        }

        private IDefaultAccountSetting GetPurchasesDiscountAccountId()
        {
            return _companyFile.Application.CreateService<IDefaultAccountSettingsService>(_companyFile).GetDefaultAccount(DefaultAccountSettingType.PurchasesDiscount);
        }

        /// <summary>
        /// Gets the Currency Gain/Loss AccountId
        /// </summary>
        private int GetCurrencyGainLossAccountId()
        {
            // Reads the CurrencyGainOrLossExpenses default; a null AccountId throws
            // HuxleyApplicationException, which stops the calling processing path.
            int? defaultAccountId = _companyFile.Application.CreateService<IDefaultAccountSettingsService>(_companyFile).GetDefaultAccount(DefaultAccountSettingType.CurrencyGainOrLossExpenses).AccountId;
            if (!defaultAccountId.HasValue)
                throw new HuxleyApplicationException("Gain/Loss Account is not set");
            return defaultAccountId.Value;
        }

        private static GainLossDeterminant MapToGainLossDeterminant<TIBusObj, TSAPIInterface>()
            where TSAPIInterface : TIBusObj, ICloneable<TSAPIInterface>
        {
            // Checks TIBusObj for an exact type match, not assignability, so an interface derived
            // from one of these six maps to Unknown.
            var tSAPIInterfaceType = typeof(TIBusObj);

            if (tSAPIInterfaceType == typeof(IReceivePaymentEvent))
                return GainLossDeterminant.ReceivePayment;
            if (tSAPIInterfaceType == typeof(IPayBillEvent))
                return GainLossDeterminant.PayBill;
            if (tSAPIInterfaceType == typeof(IPayRefundEvent))
                return GainLossDeterminant.PayRefund;
            if (tSAPIInterfaceType == typeof(IReceiveRefundEvent))
                return GainLossDeterminant.ReceiveRefund;
            if (tSAPIInterfaceType == typeof(ISettlePurchaseReturnEvent))
                return GainLossDeterminant.SettlePurchaseReturn;
            if (tSAPIInterfaceType == typeof(ISettleSaleReturnEvent))
                return GainLossDeterminant.SettleSaleReturn;

            return GainLossDeterminant.Unknown;
        }
    }
}
