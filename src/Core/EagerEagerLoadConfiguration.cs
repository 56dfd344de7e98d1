/*
 * Holds three reusable query shapers that add Entity Framework Core Include calls, so business
 * events, their lines and event templates come back with related rows already loaded. Each is a
 * static delegate that takes an IQueryable and returns that query with includes appended, so it
 * can be applied to any query of that entity type before it runs. A cast inside Include targets a
 * navigation that exists only on a derived type. EF Core loads it for rows of that type and skips
 * it for the rest.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using Microsoft.EntityFrameworkCore;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
	internal partial class EagerEagerLoadConfiguration : EagerLoadConfiguration
	{
		/// <summary>
		/// Loads EventProperty for every event, then lines, terms and payment details for each
		/// subtype. The ThenInclude after the employee payment lines loads job allocations only for
		/// lines that are financial lines. Dropping an entry here leaves that navigation unloaded
		/// on the returned entities.
		/// </summary>
		private static readonly Func<IQueryable<BusinessEvent>, IQueryable<BusinessEvent>> BusinessEventIncludes = q => q
			.Include(e => e.EventProperty)
			.Include(e => ((BuildItemEvent)e).BuildEventLine)
			.Include(e => ((CashPaymentEvent)e).BusinessEventLine)
			.Include(e => ((CashReceiptEvent)e).BusinessEventLine)
			.Include(e => ((EmployeePaymentEvent)e).EmployeePaymentEventLine)
				.ThenInclude(_ => ((EmployeePaymentEventFinancialLine)_).EmployeePaymentEventFinancialLineJobAllocation)
			.Include(c => ((EmployeePaymentEvent)c).EmployeePaymentEventAllocation)
			.Include(e => ((GeneralAccountingEvent)e).BusinessEventLine)
			.Include(e => ((InventoryAdjustmentEvent)e).AdjustmentInventoryEventLine)
			.Include(e => ((PayBillEvent)e).BusinessEventLine)
			.Include(e => ((PayLiabilityEvent)e).BusinessEventLine)
				.ThenInclude(e => e.Record)
			.Include(e => ((PayRefundEvent)e).BusinessEventLine)
			.Include(e => ((PaySuperannuationEvent)e).PaySuperannuationEventLine)
			.Include(e => ((PurchaseEvent)e).BusinessEventLine)
			.Include(e => ((PurchaseEvent)e).Term)
			.Include(e => ((ReceiveItemEvent)e).ReceiveItemEventLine)
			.Include(e => ((ReceivePaymentEvent)e).BusinessEventLine)
			.Include(e => ((ReceivePaymentEvent)e).PaymentDetails)
			.Include(e => ((ReceiveRefundEvent)e).BusinessEventLine)
			.Include(e => ((ReceiveRefundEvent)e).PaymentDetails)
			.Include(e => ((SaleEvent)e).Term)
			.Include(e => ((SaleEvent)e).BusinessEventLine)
			.Include(e => ((SettlePurchaseReturnEvent)e).BusinessEventLine)
			.Include(e => ((SettleSaleReturnEvent)e).BusinessEventLine)
			.Include(e => ((TransferMoneyEvent)e).BusinessEventLine);

		/// <summary>
		/// For queries rooted at the lines themselves, this loads Record only on lines that are
		/// pay-liability lines.
		/// </summary>
		private static readonly Func<IQueryable<BusinessEventLine>, IQueryable<BusinessEventLine>> BusinessEventLineIncludes = q => q
			.Include(e => ((PayLiabilityEventLineBase)e).Record);

		/// <summary>
		/// Follows the event shape for templates: a shared property collection for all templates,
		/// plus line templates, terms and payment details for each template subtype.
		/// </summary>
		private static readonly Func<IQueryable<BusinessEventTemplate>, IQueryable<BusinessEventTemplate>> BusinessEventTemplateIncludes = q => q
			.Include(e => e.EventTemplateProperty)
			.Include(c => ((CashPaymentEventTemplate)c).BusinessEventLineTemplate)
			.Include(c => ((CashReceiptEventTemplate)c).BusinessEventLineTemplate)
			.Include(c => ((CashReceiptEventTemplate)c).PaymentDetails)
			.Include(e => ((GeneralAccountingEventTemplate)e).BusinessEventLineTemplate)
			.Include(e => ((PurchaseEventTemplate)e).BusinessEventLineTemplate)
			.Include(e => ((PurchaseEventTemplate)e).Term)
			.Include(e => ((SaleEventTemplate)e).BusinessEventLineTemplate)
			.Include(e => ((SaleEventTemplate)e).Term)
			.Include(c => ((TransferMoneyEventTemplate)c).BusinessEventLineTemplate);
	}
}
