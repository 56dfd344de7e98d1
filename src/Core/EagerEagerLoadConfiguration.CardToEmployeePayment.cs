/*
 * Each private static method takes an Entity Framework Core query over one entity type and returns
 * that query with Include and ThenInclude calls added, so that related rows are loaded with the
 * main rows when the query is finally enumerated. Nothing is sent to the database here; the calls
 * only extend the query expression, and callers can keep adding filters before running it. The
 * methods share no state and do not call each other. Some paths repeat across them, such as
 * Address under CardAddress and Term under CustomerSellingDetails, so a change to one method does
 * not change the others.
 */
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;

using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    /// <summary>
    /// EagerLoadConfiguration class for defining eager loading rule i.e. what to include/prefetch in Linq Queries.
    /// </summary>
    internal partial class EagerEagerLoadConfiguration : EagerLoadConfiguration
    {
	#region Properties
	#region Card
        #region CardCollection
        #region Default
	#region Card
        /// <summary>
        /// Builds the default graph for a Card: its custom field and list values, tag mappings,
        /// addresses, payment, selling, buying and supplier payment details, and employee pay
        /// allocations.
        /// </summary>
        private static IQueryable<Card> IncludeCard(IQueryable<Card> q)
        {
            // Each ThenInclude nests under the Include just before it, and the next Include starts
            // again from Card. For example, Include(CardAddress).ThenInclude(Address) loads each
            // card address with its Address, while PaymentDetails is a direct Card navigation.
            // Term is loaded twice because selling and buying details are separate paths. The
            // Address, Term and BankingDetails levels match what IncludeCardAddress,
            // IncludeCustomerSellingDetails and IncludeEmployeePayAllocation load when those types
            // are queried directly.
            return q
                .Include(c => c.CardCustomFieldValue)
                .Include(c => c.CardCustomListValue)
                .Include(c => c.CardTagMapping)
                .Include(c => c.CardAddress).ThenInclude(ca => ca.Address)
                .Include(c => c.PaymentDetails)
                .Include(c => c.CustomerSellingDetails).ThenInclude(b => b.Term)
                .Include(c => c.SupplierBuyingDetails).ThenInclude(b => b.Term)
                .Include(c => c.SupplierPaymentDetails)
                .Include(c => c.EmployeePayAllocation).ThenInclude(b => b.BankingDetails);
        }
	#endregion
	#region Employee
	#endregion
        #endregion Default
        #endregion CardCollection
	#region Card
	#endregion
        #endregion Card
	#region CardAddress
        #region CardAddressCollection
        #region Default
	#region CardAddress
        /// <summary>
        /// Used when CardAddress rows are queried directly, so the related Address comes back
        /// without a second query.
        /// </summary>
        private static IQueryable<CardAddress> IncludeCardAddress(IQueryable<CardAddress> q)
        {
            return q.Include(ca => ca.Address);
        }
	#endregion
        #endregion Default
        #endregion CardAddressCollection
	#region CardAddress
	#endregion
        #endregion CardAddress
	#region CashPaymentEvent
        #region CashPaymentEventCollection
        #region Default
	#region CashPaymentEvent
        /// <summary>
        /// Loads the event's lines and properties together with each cash payment event.
        /// </summary>
        private static IQueryable<CashPaymentEvent> IncludeCashPaymentEvent(IQueryable<CashPaymentEvent> q)
        {
            // Both navigations hang directly off the event, so these are two sibling Include calls
            // with no ThenInclude.
            return q
                .Include(e => e.BusinessEventLine)
                .Include(e => e.EventProperty);
        }
	#endregion
        #endregion Default
        #endregion CashPaymentEventCollection
	#region CashPaymentEvent
	#endregion
        #endregion CashPaymentEvent
	#region CashPaymentEventTemplate
        #region CashPaymentEventTemplateCollection
        #region Default
	#region CashPaymentEventTemplate
        /// <summary>
        /// The template counterpart of IncludeCashPaymentEvent, loading line templates and template
        /// properties instead of lines and properties.
        /// </summary>
        private static IQueryable<CashPaymentEventTemplate> IncludeCashPaymentEventTemplate(IQueryable<CashPaymentEventTemplate> q)
        {
            return q
                .Include(c => c.BusinessEventLineTemplate)
                .Include(e => e.EventTemplateProperty);
        }
	#endregion
        #endregion Default
        #endregion CashPaymentEventTemplateCollection
	#region CashPaymentEventTemplate
	#endregion
        #endregion CashPaymentEventTemplate
	#region CashReceiptEvent
        #region CashReceiptEventCollection
        #region Default
	#region CashReceiptEvent
        /// <summary>
        /// Uses the same shape as IncludeCashPaymentEvent, applied to receipt events.
        /// </summary>
        private static IQueryable<CashReceiptEvent> IncludeCashReceiptEvent(IQueryable<CashReceiptEvent> q)
        {
            return q
                .Include(e => e.BusinessEventLine)
                .Include(e => e.EventProperty);
        }
	#endregion
        #endregion Default
        #endregion CashReceiptEventCollection
	#region CashReceiptEvent
	#endregion
        #endregion CashReceiptEvent
	#region CashReceiptEventTemplate
        #region CashReceiptEventTemplateCollection
        #region Default
	#region CashReceiptEventTemplate
        /// <summary>
        /// Differs from the payment template method by also loading PaymentDetails on the receipt
        /// template.
        /// </summary>
        private static IQueryable<CashReceiptEventTemplate> IncludeCashReceiptEventTemplate(IQueryable<CashReceiptEventTemplate> q)
        {
            // Three sibling navigations of the template; their order has no effect on the result.
            return q
                .Include(c => c.BusinessEventLineTemplate)
                .Include(c => c.PaymentDetails)
                .Include(e => e.EventTemplateProperty);
        }
	#endregion
        #endregion Default
        #endregion CashReceiptEventTemplateCollection
	#region CashReceiptEventTemplate
	#endregion
        #endregion CashReceiptEventTemplate
	#region CustomerSellingDetails
        #region CustomerSellingDetailsCollection
        #region Default
	#region CustomerSellingDetails
        /// <summary>
        /// Loads the Term used by the selling details, which is the same path that IncludeCard
        /// follows under CustomerSellingDetails.
        /// </summary>
        private static IQueryable<CustomerSellingDetails> IncludeCustomerSellingDetails(IQueryable<CustomerSellingDetails> q)
        {
            return q.Include(b => b.Term);
        }
	#endregion
        #endregion Default
        #endregion CustomerSellingDetailsCollection
	#region CustomerSellingDetails
	#endregion
        #endregion CustomerSellingDetails
	#region DeductionPayrollCategory
        #region DeductionPayrollCategoryCollection
        #region Default
	#region DeductionPayrollCategory
        /// <summary>
        /// Loads each deduction category's ExemptPayrollCategoryMap collection.
        /// </summary>
        private static IQueryable<DeductionPayrollCategory> IncludeDeductionPayrollCategory(IQueryable<DeductionPayrollCategory> q)
        {
            return q.Include(p => p.ExemptPayrollCategoryMap);
        }
	#endregion
        #endregion Default
        #endregion DeductionPayrollCategoryCollection
	#region DeductionPayrollCategory
	#endregion
        #endregion DeductionPayrollCategory
	#region ElectronicReportingSpecificationDataTemplate
        #region ElectronicReportingSpecificationDataTemplateCollection
        #region Default
	#region ElectronicReportingSpecificationDataTemplate
        /// <summary>
        /// Loads a two-level path: the template's reportable payment summary fields, and under each
        /// field its payroll category map.
        /// </summary>
        private static IQueryable<ElectronicReportingSpecificationDataTemplate> IncludeElectronicReportingSpecificationDataTemplate(IQueryable<ElectronicReportingSpecificationDataTemplate> q)
        {
            // This ThenInclude belongs to ReportablePaymentSummaryField, so the map is loaded for
            // every field that is loaded, not for the template itself.
            return q
                .Include(e => e.ReportablePaymentSummaryField)
                .ThenInclude(r => r.ReportablePaymentSummaryFieldPayrollCategoryMap);
        }
	#endregion
        #endregion Default
        #endregion ElectronicReportingSpecificationDataTemplateCollection
	#region ElectronicReportingSpecificationDataTemplate
	#endregion
        #endregion ElectronicReportingSpecificationDataTemplate
	#region EmployeePayAllocation
        #region EmployeePayAllocationCollection
        #region Default
	#region EmployeePayAllocation
        /// <summary>
        /// Loads the banking details of each allocation, matching the last path in IncludeCard.
        /// </summary>
        private static IQueryable<EmployeePayAllocation> IncludeEmployeePayAllocation(IQueryable<EmployeePayAllocation> q)
        {
            return q.Include(b => b.BankingDetails);
        }
	#endregion
        #endregion Default
        #endregion EmployeePayAllocationCollection
	#region EmployeePayAllocation
	#endregion
        #endregion EmployeePayAllocation
	#region EmployeePaymentEvent
        #region EmployeePaymentEventCollection
        #region Default
	#region EmployeePaymentEvent
        /// <summary>
        /// Loads the event's lines with their job allocations, plus the event's allocations and
        /// properties.
        /// </summary>
        private static IQueryable<EmployeePaymentEvent> IncludeEmployeePaymentEvent(IQueryable<EmployeePaymentEvent> q)
        {
            // The result is kept as IIncludableQueryable rather than IQueryable because
            // ThenInclude is only available on that type. A plain IQueryable variable would not
            // allow the job allocation level to chain off the lines.
            IIncludableQueryable<EmployeePaymentEvent, ICollection<EmployeePaymentEventLineBase>> lines = q.Include(e => e.EmployeePaymentEventLine);
            // The ThenInclude must come directly after the line Include, since it continues from
            // that collection. Its type arguments are written out, and its lambda casts to
            // EmployeePaymentEventFinancialLine to reach
            // EmployeePaymentEventFinancialLineJobAllocation. The two Include calls after it start
            // again from EmployeePaymentEvent, so allocations and properties load as siblings of
            // the lines and not beneath them.
            return lines
                .ThenInclude<EmployeePaymentEvent, ICollection<EmployeePaymentEventLineBase>, ICollection<EmployeePaymentEventFinancialLineJobAllocation>>(
                    _ => ((EmployeePaymentEventFinancialLine)_).EmployeePaymentEventFinancialLineJobAllocation)
                .Include(c => c.EmployeePaymentEventAllocation)
                .Include(e => e.EventProperty);
        }
	#endregion
        #endregion Default
        #endregion EmployeePaymentEventCollection
	#region EmployeePaymentEvent
	#endregion
        #endregion EmployeePaymentEvent
	#region EmployeePaymentEventDeductionLine
        #region EmployeePaymentEventDeductionLineCollection
        #region Default
	#region EmployeePaymentEventDeductionLine
        /// <summary>
        /// Used when deduction lines are queried on their own type, so the job allocation
        /// collection can be included without a cast.
        /// </summary>
        private static IQueryable<EmployeePaymentEventDeductionLine> IncludeEmployeePaymentEventDeductionLine(IQueryable<EmployeePaymentEventDeductionLine> q)
        {
            return q.Include(_ => _.EmployeePaymentEventFinancialLineJobAllocation);
        }
	#endregion
        #endregion Default
        #endregion EmployeePaymentEventDeductionLineCollection
	#region EmployeePaymentEventDeductionLine
	#endregion
        #endregion EmployeePaymentEventDeductionLine
	#region EmployeePaymentEventExpenseLine
        #region EmployeePaymentEventExpenseLineCollection
        #region Default
	#region EmployeePaymentEventExpenseLine
        /// <summary>
        /// Has the same single Include as the other line methods, applied to expense lines.
        /// </summary>
        private static IQueryable<EmployeePaymentEventExpenseLine> IncludeEmployeePaymentEventExpenseLine(IQueryable<EmployeePaymentEventExpenseLine> q)
        {
            return q.Include(_ => _.EmployeePaymentEventFinancialLineJobAllocation);
        }
	#endregion
        #endregion Default
        #endregion EmployeePaymentEventExpenseLineCollection
	#region EmployeePaymentEventExpenseLine
	#endregion
        #endregion EmployeePaymentEventExpenseLine
	#region EmployeePaymentEventFinancialAndHourlyLine
        #region EmployeePaymentEventFinancialAndHourlyLineCollection
        #region Default
	#region EmployeePaymentEventFinancialAndHourlyLine
        /// <summary>
        /// Loads the job allocations for combined financial and hourly lines.
        /// </summary>
        private static IQueryable<EmployeePaymentEventFinancialAndHourlyLine> IncludeEmployeePaymentEventFinancialAndHourlyLine(IQueryable<EmployeePaymentEventFinancialAndHourlyLine> q)
        {
            return q.Include(_ => _.EmployeePaymentEventFinancialLineJobAllocation);
        }
	#endregion
        #endregion Default
        #endregion EmployeePaymentEventFinancialAndHourlyLineCollection
	#region EmployeePaymentEventFinancialAndHourlyLine
	#endregion
        #endregion EmployeePaymentEventFinancialAndHourlyLine
	#region EmployeePaymentEventFinancialLine
        #region EmployeePaymentEventFinancialLineCollection
        #region Default
	#region EmployeePaymentEventFinancialLine
        /// <summary>
        /// Loads the job allocations on the financial line type that the EmployeePaymentEvent
        /// method casts to.
        /// </summary>
        private static IQueryable<EmployeePaymentEventFinancialLine> IncludeEmployeePaymentEventFinancialLine(IQueryable<EmployeePaymentEventFinancialLine> q)
        {
            return q.Include(_ => _.EmployeePaymentEventFinancialLineJobAllocation);
        }
	#endregion
        #endregion Default
        #endregion EmployeePaymentEventFinancialLineCollection
	#region EmployeePaymentEventFinancialLine
	#endregion
        #endregion EmployeePaymentEventFinancialLine
	#region EmployeePaymentEventHourlyWagesLine
        #region EmployeePaymentEventHourlyWagesLineCollection
        #region Default
	#region EmployeePaymentEventHourlyWagesLine
        /// <summary>
        /// The last line method; like the others, it adds one collection Include and nothing nested
        /// below it.
        /// </summary>
        private static IQueryable<EmployeePaymentEventHourlyWagesLine> IncludeEmployeePaymentEventHourlyWagesLine(IQueryable<EmployeePaymentEventHourlyWagesLine> q)
        {
            return q.Include(_ => _.EmployeePaymentEventFinancialLineJobAllocation);
        }
	#endregion
        #endregion Default
        #endregion EmployeePaymentEventHourlyWagesLineCollection
	#region EmployeePaymentEventHourlyWagesLine
	#endregion
        #endregion EmployeePaymentEventHourlyWagesLine
        #endregion Properties
    }
}
