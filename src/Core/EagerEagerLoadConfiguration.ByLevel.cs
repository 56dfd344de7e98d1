/*
 * Chooses the related data to load with an entity by matching the simple name of TEntity against a
 * fixed set of cases and adding query-shaping functions to EagerLoadQueries. Each added entry
 * takes a query and returns it with Include calls or named Eager* extensions applied. Some cases
 * instead pass the whole configuration to a helper such as EagerBusinessEventLine, which receives
 * this object rather than a query. Entries build up in the order they are added, except in one
 * case that replaces the list outright. A type whose name matches no case gets nothing added here.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Core
{
	using System.Linq;
	using Microsoft.EntityFrameworkCore;
	using VALNEVIK.Huxley.BusinessLayer.Entities;
	using VALNEVIK.Huxley.BusinessLayer.Entities.ExtendedEntities;
	using VALNEVIK.Huxley.DataAccessLayer.Data;

	internal partial class EagerEagerLoadConfiguration : EagerLoadConfiguration
	{
		/// <summary>
		/// Hands the level straight to the base class and does nothing else itself.
		/// </summary>
		public EagerEagerLoadConfiguration(EagerLoadLevel eagerLoadLevelValue) : base(eagerLoadLevelValue)
		{
		}

		protected override void SetEagerLoadConfiguration(EagerLoadLevel eagerLoadLevelValue)
		{
			// Type.Name is the simple name without namespace, so matching is exact and
			// case-sensitive. Any two entity types that share a simple name get the same includes,
			// and a class whose name is not listed falls through with no includes.
			switch(typeof(TEntity).Name)
			{
				case "AccountTransaction":
					// An Include placed after ThenInclude starts again from AccountTransaction, so
					// AccountTransactionAccount hangs off the transaction itself.
					// EagerEventProperty is applied beneath the EventPropertyAccountTransaction
					// navigation.
					this.EagerLoadQueries.Add(q => q
						.Include(at => at.EventPropertyAccountTransaction)
						.ThenInclude(ep => ep.EagerEventProperty())
				            .Include(at => at.AccountTransactionAccount));
					break;
				case "BusinessEvent":
					this.EagerLoadQueries.Add(a => a.EagerEventLine());
					this.EagerLoadQueries.Add(b => b.EagerEventProperty());
					break;
				case "BusinessEventFilter":
					// A method group is used rather than a lambda: a static member of
					// BusinessEventFilter supplies the query function directly.
					this.EagerLoadQueries.Add(BusinessEventFilter.EagerEventProperty);
					break;
				case "BusinessEventPermission":
					this.EagerLoadQueries.Add(bep => bep.EagerBusinessEventPermissionLine());
					break;
				case "BusinessEventTemplate":
					this.EagerLoadQueries.Add(a => a.EagerEventLineTemplate());
					this.EagerLoadQueries.Add(b => b.EagerEventTemplateProperty());
					break;
				case "Category":
					this.EagerLoadQueries.Add(c => c.EagerSubCategory());
					break;
				case "CompanyFile":
					this.EagerLoadQueries.Add(c => c.EagerCompanyFilePayrollCategory());
					this.EagerLoadQueries.Add(c => c.EagerState());
					this.EagerLoadQueries.Add(c => c.EagerAccountType());
					this.EagerLoadQueries.Add(c => c.EagerTimeBillingTaskRegisters());
					this.EagerLoadQueries.Add(c => c.EagerTimeBillingTransactionTypeRegister());
					break;
				case "CreditPurchaseInvoiceEvent":
					this.EagerLoadQueries.Add(cn => cn.EagerBusinessEventLine());
					this.EagerLoadQueries.Add(eep => eep.EagerEventProperty());
					break;
				case "CreditPurchaseInvoiceLine":
					// The helper receives this configuration, not a query, and is followed by the
					// line-specific price matrix include. Several other line cases below repeat
					// this same pairing.
					EagerBusinessEventLine(this);
					this.EagerLoadQueries.Add(cl => cl.EagerCreditPurchaseInvoiceLinePriceMatrixLine());
					break;
				case "CreditSalesInvoiceEvent":
					this.EagerLoadQueries.Add(a => a.EagerBusinessEventLine());
					this.EagerLoadQueries.Add(eep => eep.EagerEventProperty());
					break;
				case "CreditSalesInvoiceLine":
					EagerBusinessEventLine(this);
					this.EagerLoadQueries.Add(cl => cl.EagerCreditSalesInvoiceLinePriceMatrixLine());
					break;
				case "Employee":
					this.EagerLoadQueries.Add(a => a.EagerEmployeePayrollCategory());
					break;
				case "GeneralLedgerAccount":
					this.EagerLoadQueries.Add(a => a.EagerAccountTransaction());
					break;
				case "GeneralLedgerCategory":
					this.EagerLoadQueries.Add(g => g.EagerGeneralLedgerSubcategory());
					// AddRange appends every function in the collection EagerBudgets returns,
					// placing them after the subcategory entry.
					this.EagerLoadQueries.AddRange(EagerLoadExtensions.EagerBudgets());
					break;
				case "GeneralLedgerEvent":
					this.EagerLoadQueries.Add(a => a.EagerAccrualOfPrepayments());
					this.EagerLoadQueries.Add(a => a.EagerGeneralLedgerEventLine());
					this.EagerLoadQueries.Add(e => e.EagerEventProperty());
					break;
				case "GeneralLedgerEventLine":
					this.EagerLoadQueries.Add(g => g.EagerGeneralLedgerEventLinePriceMatrixLine());
					break;
				case "GeneralLedgerEventTemplate":
					this.EagerLoadQueries.Add(a => a.EagerGeneralLedgerEventLineTemplate());
					this.EagerLoadQueries.Add(a => a.EagerAccrualOfPrepaymentTemplate());
					this.EagerLoadQueries.Add(e => e.EagerEventTemplateProperty());
					break;
				case "GeneralLedgerEventLineTemplate":
					this.EagerLoadQueries.Add(g => g.EagerGeneralLedgerEventLineTemplatePriceMatrixLineTemplate());
					break;
				case "GeneralLedgerSubcategory":
					this.EagerLoadQueries.Add(g => g.EagerGeneralLedgerAccount());
					break;
				// These event types share one branch, and each of them always gets its event
				// properties.
				case "ClosingOutExchangeRateEvent":
				case "CreditCardPaymentEvent":
				case "CreditOverPaymentEvent":
				case "EmployeeTerminationEvent":
				case "GuaranteeAcceptedEvent":
				case "GuaranteeCreatedEvent":
				case "GuaranteeDrawnEvent":
				case "InventoryJournalEvent":
				case "MatchCreditPurchaseEvent":
				case "MatchCreditSaleEvent":
				case "MatchPurchaseEvent":
				case "MatchSaleEvent":
				case "OwnerInvoiceDetailsEvent":
				case "OwnerInvoiceEvent":
				case "ReceiveMoneyEvent":
				case "RecognisedProvisionEvent":
					this.EagerLoadQueries.Add(ep => ep.EagerEventProperty());
					// BaseType is only the immediate parent, so EagerEventLine is added only for
					// types declared directly as BusinessEvent subclasses. A type two levels below
					// BusinessEvent, or not under it at all, gets just the properties. For
					// example, a listed event whose parent is BusinessEvent ends up with two
					// entries, while one whose parent is another event class ends up with one.
					if (typeof(TEntity).BaseType == typeof(BusinessEvent))
					{
						this.EagerLoadQueries.Add(a => a.EagerEventLine());
					}
					break;
				case "GuaranteeMaster":
					// Two unqualified method groups are added as separate entries.
					// EagerGuaranteeTransactions is also invoked with this configuration in the
					// next case.
					this.EagerLoadQueries.Add(EagerGuaranteeMasterProperty);
					this.EagerLoadQueries.Add(EagerGuaranteeTransactions);
					break;
				case "GuaranteeTransactionItemLines":
					EagerGuaranteeTransactions(this);
					break;
				case "PrepaymentAccrualTransaction":
					// Like the other helper calls, this passes the configuration itself so the
					// helper can register what it needs.
					EagerAccrualOfPrepayments(this);
					break;
				case "InventoryJournalRecordEvent":
					this.EagerLoadQueries.Add(a => a.EagerInventoryJournalRecordEventLine());
					break;
				case "InventoryTransaction":
					this.EagerLoadQueries.Add(a => a.EagerInventoryTransactionLine());
					this.EagerLoadQueries.Add(eep => eep.EagerStockTakeEvent());
					break;
				case "Item":
					this.EagerLoadQueries.Add(cat => cat.EagerSubCategory());
					this.EagerLoadQueries.Add(a => a.EagerItemAccount());
					this.EagerLoadQueries.Add(sip => sip.EagerSoldItemPriceMatrixLine());
					break;
				case "ItemAccount":
					this.EagerLoadQueries.Add(a => a.EagerAccount());
					break;
				case "ItemPriceMatrixLine":
					this.EagerLoadQueries.Add(a => a.EagerRoundingOptionRegisters());
					break;
				case "MatchPurchaseEventToCreditPurchaseEvent":
					this.EagerLoadQueries.Add(a => a.EagerMatchCreditPurchaseEvent());
					break;
				case "MatchSaleEventToCreditSaleEvent":
					this.EagerLoadQueries.Add(a => a.EagerMatchCreditSaleEvent());
					break;
				case "OwnerInvoiceMoneyTransferLine":
					this.EagerLoadQueries.Add(a => a.EagerBeneficiary());
					break;
				case "PaymentAccrualDetails":
					// This is an assignment, not Add: the list becomes the one EagerEmployee
					// returns. Any entries the list held before this point are not kept, and later
					// additions go to the returned list.
					this.EagerLoadQueries = EagerLoadExtensions.EagerEmployee();
					break;
				case "PayrollCategory":
					this.EagerLoadQueries.Add(p => p.EagerStatePayrollTaxPayrollCategory());
					this.EagerLoadQueries.Add(p => p.EagerExemptPayrollCategoryMap());
					break;
				case "PurchaseInvoiceEvent":
					this.EagerLoadQueries.Add(a => a.EagerBusinessEventLine());
					this.EagerLoadQueries.Add(eep => eep.EagerEventProperty());
					break;
				case "PurchaseInvoiceLine":
					EagerBusinessEventLine(this);
					this.EagerLoadQueries.Add(pl => pl.EagerPurchaseInvoiceLinePriceMatrixLine());
					break;
				case "PurchaseOrder":
					EagerBusinessEventLine(this);
					// PurchaseOrder registers three things in order: the helper's line setup,
					// FactorFromPurchaseOrder and the event properties.
					this.EagerLoadQueries.Add(FactorFromPurchaseOrder);
					this.EagerLoadQueries.Add(e => e.EagerEventProperty());
					break;
				case "PurchaseOrderLine":
					this.EagerLoadQueries.Add(a => a.EagerBusinessEventLine());
					this.EagerLoadQueries.Add(pl => pl.EagerPurchaseOrderLinePriceMatrixLine());
					break;
				case "PurchaseOrderReceival":
					this.EagerLoadQueries.Add(a => a.EagerBusinessEventLine());
					// Every function returned by LinkedBibliography.EagerPurchaseOrderReceival is
					// appended after the line include.
					this.EagerLoadQueries
						.AddRange(
							LinkedBibliography.EagerPurchaseOrderReceival());
					break;
				case "PurchasesLayByInvoice":
					this.EagerLoadQueries.Add(a => a.EagerBusinessEventLine());
					this.EagerLoadQueries.Add(eep => eep.EagerEventProperty());
					break;
				case "PurchaseLayBuyLine":
					EagerBusinessEventLine(this);
					this.EagerLoadQueries.Add(pl => pl.EagerPurchaseLayBuyLinePriceMatrixLine());
					break;
				case "QuoteEvent":
					this.EagerLoadQueries.Add(a => a.EagerBusinessEventLine());
					this.EagerLoadQueries.Add(eep => eep.EagerEventProperty());
					break;
				case "QuoteLine":
					EagerBusinessEventLine(this);
					this.EagerLoadQueries.Add(ql => ql.EagerQuoteLinePriceMatrixLine());
					break;
				case "ReceiveAdvanceEvent":
					this.EagerLoadQueries.Add(a => a.EagerBusinessEventLine());
					this.EagerLoadQueries.Add(eep => eep.EagerEventProperty());
					break;
				// Unlike the line cases that call EagerBusinessEventLine(this), ReceiveLayAwayLine
				// and ReceiveOrderLine add the line include as a lambda on the query.
				case "ReceiveLayAwayLine":
					this.EagerLoadQueries.Add(a => a.EagerBusinessEventLine());
					this.EagerLoadQueries.Add(rll => rll.EagerReceiveLayAwayLinePriceMatrixLine());
					break;
				case "ReceiveOrderEvent":
					this.EagerLoadQueries.Add(a => a.EagerBusinessEventLine());
					this.EagerLoadQueries.Add(e => e.EagerEventProperty());
					break;
				case "ReceiveOrderLine":
					this.EagerLoadQueries.Add(a => a.EagerBusinessEventLine());
					this.EagerLoadQueries.Add(rol => rol.EagerReceiveOrderLinePriceMatrixLine());
					break;
				case "ReceiveOverPaymentLine":
					this.EagerLoadQueries.Add(roe => roe.EagerReceiveOverPaymentEvent());
					break;
				case "ReceivePaymentLine":
					// ReceivePaymentLine and ReceivePaymentTransaction get identical setup through
					// the same helper.
					EagerReceivePayment(this);
					break;
				case "ReceivePaymentTransaction":
					EagerReceivePayment(this);
					break;
				case "ReferralSlipPayrollCategory":
					this.EagerLoadQueries.Add(rs => rs.EagerPayrollCategory());
					break;
				// The substitution event gets three entries in order: properties, substitution
				// lines, then generic event lines.
				case "ReferralSlipSubstitutionEvent":
					this.EagerLoadQueries.Add(ev => ev.EagerEventProperty());
					this.EagerLoadQueries.Add(ev => ev.EagerReferralSlipSubstitutionEventLine());
					this.EagerLoadQueries.Add(ev => ev.EagerEventLine());
					break;
				case "ReportablePaymentSummaryFieldPayrollCategoryMap":
					this.EagerLoadQueries.Add(r => r.EagerStandardPaymentSummaryField());
					this.EagerLoadQueries.Add(r => r.EagerSuperannuationPaymentSummaryField());
					break;
				case "ReportingBasis":
					this.EagerLoadQueries.Add(r => r.EagerCategory());
					this.EagerLoadQueries.Add(r => r.EagerGeneralLedgerAccount());
					this.EagerLoadQueries.Add(r => r.EagerGeneralLedgerCategory());
					this.EagerLoadQueries.Add(r => r.EagerJob());
					this.EagerLoadQueries.Add(r => r.EagerReportingBasisFilter());
					break;
				case "ReportingBasisFilter":
					this.EagerLoadQueries.Add(r => r.EagerJob());
					break;
				case "SaleInvoiceEvent":
					this.EagerLoadQueries.Add(a => a.EagerBusinessEventLine());
					this.EagerLoadQueries.Add(eep => eep.EagerEventProperty());
					break;
				case "SaleInvoiceLine":
					EagerBusinessEventLine(this);
					this.EagerLoadQueries.Add(sl => sl.EagerSaleInvoiceLinePriceMatrixLine());
					break;
				case "SiteLines":
					this.EagerLoadQueries.Add(a => a.EagerRecurringEvents());
					break;
				case "SettlePurchaseReturnEvent":
					// From here on, includes are written inline. The explicitly typed IQueryable
					// parameter gives Include its entity type, so the navigation lambdas resolve
					// against that class.
					this.EagerLoadQueries.Add((IQueryable<SettlePurchaseReturnEvent> q) => q.Include(e => e.BusinessEventLine).Include(e => e.EventProperty));
					break;
				case "SettleSaleReturnEvent":
					this.EagerLoadQueries.Add((IQueryable<SettleSaleReturnEvent> q) => q.Include(e => e.BusinessEventLine).Include(e => e.EventProperty));
					break;
				case "SoldItem":
					this.EagerLoadQueries.Add((IQueryable<SoldItem> q) => q.Include(c => c.SoldItemPriceMatrixLine));
					break;
				case "StandardPaymentSummaryField":
					this.EagerLoadQueries.Add((IQueryable<StandardPaymentSummaryField> q) => q.Include(r => r.ReportablePaymentSummaryFieldPayrollCategoryMap));
					break;
				case "StatePayrollTax":
					this.EagerLoadQueries.Add((IQueryable<StatePayrollTax> q) => q.Include(e => e.StatePayrollTaxPayrollCategory));
					break;
				// Each superannuation, tax and wages payroll category subtype needs its own case.
				// Matching uses the exact type name, so a subtype never reaches the
				// PayrollCategory branch and gets only ExemptPayrollCategoryMap.
				case "SuperannuationDeductionAfterTaxPayrollCategory":
					this.EagerLoadQueries.Add((IQueryable<SuperannuationDeductionAfterTaxPayrollCategory> q) => q.Include(p => p.ExemptPayrollCategoryMap));
					break;
				case "SuperannuationDeductionBeforeTaxPayrollCategory":
					this.EagerLoadQueries.Add((IQueryable<SuperannuationDeductionBeforeTaxPayrollCategory> q) => q.Include(p => p.ExemptPayrollCategoryMap));
					break;
				case "SuperannuationDeductionPayrollCategory":
					this.EagerLoadQueries.Add((IQueryable<SuperannuationDeductionPayrollCategory> q) => q.Include(p => p.ExemptPayrollCategoryMap));
					break;
				case "SuperannuationExpensePayrollCategory":
					this.EagerLoadQueries.Add((IQueryable<SuperannuationExpensePayrollCategory> q) => q.Include(p => p.ExemptPayrollCategoryMap));
					break;
				case "SuperannuationPaymentSummaryField":
					this.EagerLoadQueries.Add((IQueryable<SuperannuationPaymentSummaryField> q) => q.Include(r => r.ReportablePaymentSummaryFieldPayrollCategoryMap));
					break;
				case "SuperannuationPayrollCategory":
					this.EagerLoadQueries.Add((IQueryable<SuperannuationPayrollCategory> q) => q.Include(p => p.ExemptPayrollCategoryMap));
					break;
				case "SupplierBuyingDetails":
					this.EagerLoadQueries.Add((IQueryable<SupplierBuyingDetails> q) => q.Include(b => b.Term));
					break;
				case "TaxCode":
					// These are three sibling includes, each one level deep from TaxCode, and none
					// is nested under another.
					this.EagerLoadQueries.Add((IQueryable<TaxCode> q) => q
						.Include(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
						.Include(e => e.TaxCodeCollectedAccount)
						.Include(e => e.TaxCodePaidAccount));
					break;
				case "TaxPayrollCategory":
					this.EagerLoadQueries.Add((IQueryable<TaxPayrollCategory> q) => q.Include(p => p.ExemptPayrollCategoryMap));
					break;
				case "TaxTable":
					this.EagerLoadQueries.Add((IQueryable<TaxTable> q) => q.Include(e => e.TaxTableLine));
					break;
				case "TimeBillingTaskRegisters":
					this.EagerLoadQueries.Add((IQueryable<TimeBillingTaskRegisters> q) => q.Include(a => a.TimeBillingTaskRegister));
					break;
				case "TimeSheetEntryTransaction":
					this.EagerLoadQueries.Add((IQueryable<TimeSheetEntryTransaction> q) => q.Include(e => e.TimeSheetEntryTransactionLine));
					break;
				case "TransferMoneyEvent":
					this.EagerLoadQueries.Add((IQueryable<TransferMoneyEvent> q) => q.Include(e => e.BusinessEventLine).Include(e => e.EventProperty));
					break;
				case "TransferMoneyEventTemplate":
					this.EagerLoadQueries.Add((IQueryable<TransferMoneyEventTemplate> q) => q.Include(c => c.BusinessEventLineTemplate).Include(e => e.EventTemplateProperty));
					break;
				case "User":
					// ThenInclude attaches Role beneath UserRole, so each user's role links arrive
					// with their Role records. UserPreferences is a separate path from the user.
					this.EagerLoadQueries.Add((IQueryable<User> q) => q
						.Include(u => u.UserPreferences)
						.Include(u => u.UserRole)
						.ThenInclude(ur => ur.Role));
					break;
				// This is the last case; a name not listed anywhere above leaves EagerLoadQueries
				// as it was.
				case "WagesPayrollCategory":
					this.EagerLoadQueries.Add((IQueryable<WagesPayrollCategory> q) => q.Include(p => p.ExemptPayrollCategoryMap));
					break;
			}
		}
	}
}
