/*
 * Private static query shapers for the eager-load configuration, covering accounts, bank details,
 * transfer events and templates, build item events and templates, and account identifier
 * sequences. Each one takes an EF Core IQueryable of one entity type and returns it with Include
 * paths added, so related rows come back with the main rows instead of being read separately. None
 * of them runs the query. The input is not changed, so only the returned query carries the
 * includes.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using Microsoft.EntityFrameworkCore;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
	internal partial class EagerEagerLoadConfiguration : EagerLoadConfiguration
    {
        /// <summary>
        /// Bank details are loaded together with the account in one query, saving a second round
        /// trip when they are read.
        /// </summary>
        private static IQueryable<Account> AccountEagerLoadQuery(IQueryable<Account> q)
        {
            // ThenInclude continues from the account's bank detail to its banking details. An
            // account with no bank detail row still loads, with that navigation left empty.
            return q.Include(a => a.AccountBankDetail)
                .ThenInclude(b => b.BankingDetails);
        }
        /// <summary>
        /// Repeats the second step of the account path for queries that start from bank details
        /// directly.
        /// </summary>
        private static IQueryable<AccountBankDetail> AccountBankDetailEagerLoadQuery(IQueryable<AccountBankDetail> q)
        {
            return q.Include(b => b.BankingDetails);
        }
        /// <summary>
        /// Each ThenInclude here continues only the Include just before it. Allocations load under
        /// employee payment lines that are financial lines, and Record loads under pay-liability
        /// lines. EventProperty is on the base type, so it loads for rows of every subtype.
        /// </summary>
        private static IQueryable<BaseTransferEvent> BaseTransferEventEagerLoadPath(IQueryable<BaseTransferEvent> q)
        {
            // Casts inside Include target derived transfer-event types, so each path is loaded
            // only for rows of that subtype and is ignored for the rest. Every subtype needs its
            // own line because a path on one type does not reach the same navigation on another.
            return q.Include(e => ((CashPaymentEvent) e).BusinessEventLine)
                    .Include(e => ((CashReceiptEvent) e).BusinessEventLine)
                    .Include(e => ((EmployeePaymentEvent) e).EmployeePaymentEventLine)
                    .ThenInclude(_ => ((EmployeePaymentEventFinancialLine) _).EmployeePaymentEventFinancialLineJobAllocation)
                    .Include(c => ((EmployeePaymentEvent) c).EmployeePaymentEventAllocation)
                    .Include(e => ((PayBillEvent) e).BusinessEventLine)
                    .Include(e => ((PayLiabilityEvent) e).BusinessEventLine)
                    .ThenInclude(e => e.Record)
                    .Include(e => ((PayRefundEvent) e).BusinessEventLine)
                    .Include(e => ((PaySuperannuationEvent) e).PaySuperannuationEventLine)
                    .Include(e => ((PurchaseEvent) e).BusinessEventLine)
                    .Include(e => ((PurchaseEvent) e).Term)
                    .Include(e => ((ReceiveItemEvent) e).ReceiveItemEventLine)
                    .Include(e => ((ReceivePaymentEvent) e).BusinessEventLine)
                    .Include(e => ((ReceivePaymentEvent) e).PaymentDetails)
                    .Include(e => ((ReceiveRefundEvent) e).BusinessEventLine)
                    .Include(e => ((ReceiveRefundEvent) e).PaymentDetails)
                    .Include(e => ((SaleEvent) e).Term)
                    .Include(e => ((SaleEvent) e).BusinessEventLine)
                    .Include(e => ((SettlePurchaseReturnEvent) e).BusinessEventLine)
                    .Include(e => ((SettleSaleReturnEvent) e).BusinessEventLine)
                    .Include(e => e.EventProperty);
        }
        /// <summary>
        /// EventTemplateProperty sits on the base template type, so every template subtype gets it.
        /// The rest load only for their own subtype.
        /// </summary>
        private static IQueryable<BaseTransferEventTemplate> BaseTransferEventTemplateEagerLoadPath(IQueryable<BaseTransferEventTemplate> q)
        {
            // Template subtypes are listed separately from the event subtypes; template
            // navigations are not loaded through the event paths.
            return q.Include(c => ((CashPaymentEventTemplate)c).BusinessEventLineTemplate)
                    .Include(c => ((CashReceiptEventTemplate)c).BusinessEventLineTemplate)
                    .Include(c => ((CashReceiptEventTemplate)c).PaymentDetails)
                    .Include(e => ((PurchaseEventTemplate)e).BusinessEventLineTemplate)
                    .Include(e => ((PurchaseEventTemplate)e).Term)
                    .Include(e => ((SaleEventTemplate)e).BusinessEventLineTemplate)
                    .Include(e => ((SaleEventTemplate)e).Term)
                    .Include(c => ((TransferMoneyEventTemplate)c).BusinessEventLineTemplate)
                    .Include(e => e.EventTemplateProperty);
        }

        /// <summary>
        /// Build item events load both their lines and their properties.
        /// </summary>
        private static IQueryable<BuildItemEvent> BuildItemEventEagerLoadPath(IQueryable<BuildItemEvent> q)
        {
            return q.Include(e => e.BuildEventLine)
                    .Include(e => e.EventProperty);
        }
        /// <summary>
        /// Build item templates load only their properties. No line navigation is included here.
        /// </summary>
        private static IQueryable<BuildItemEventTemplate> BuildItemEventTemplateEagerLoadPath(IQueryable<BuildItemEventTemplate> q)
        {
            return q.Include(e => e.EventTemplateProperty);
        }

        /// <summary>
        /// The sequence number is loaded with each account identifier sequence in the same query.
        /// </summary>
        private static IQueryable<AccountIdentifierSequence> AccountIdentifierSequenceEagerLoadPath(IQueryable<AccountIdentifierSequence> q)
        {
            return q.Include(a => a.SequenceNumber);
        }
        
    }
}
