/*
 * Adds Entity Framework Core eager loading to payroll queries: each method takes an IQueryable of
 * one payroll entity and returns a new query with Include or ThenInclude calls attached, so the
 * named related rows load in the same round trip as the parent rows. Nothing runs against the
 * database here, and the SQL executes only when the caller enumerates the returned query. The
 * methods share no state and can be called in any order, but the caller must keep the returned
 * query, because the passed-in q is left as it was. Methods typed on a base line type put a cast
 * inside the lambda so that EF Core loads the navigation only for rows of the derived type that
 * has it.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using Microsoft.EntityFrameworkCore;


namespace VALNEVIK.Huxley.BusinessLayer.Core {
    internal partial class EagerEagerLoadConfiguration : EagerLoadConfiguration {
        private sealed partial class IncludeQueries
        {
            /// <summary>
            /// Loads the job allocation collection for each event line. The property is reached
            /// directly, so every EmployeePaymentEventLine row gets its collection filled, empty
            /// when no allocations exist.
            /// </summary>
            internal IQueryable<EmployeePaymentEventLine> IncludeEventLineJobAllocations(
                IQueryable<EmployeePaymentEventLine> q)
                => EntityFrameworkQueryableExtensions.Include<EmployeePaymentEventLine, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentEventFinancialLineJobAllocation>>(q, _ => _.EmployeePaymentEventFinancialLineJobAllocation);

            /// <summary>
            /// The query is typed on the base line type, so the lambda casts to
            /// EmployeePaymentEventFinancialLine. EF Core reads that cast as an include on a
            /// derived type: allocations load only for rows materialized as that type, other line
            /// types come back without them, and the cast never throws at run time. Removing the
            /// cast would not compile, because the property is reached only through
            /// EmployeePaymentEventFinancialLine.
            /// </summary>
            internal IQueryable<EmployeePaymentEventLineBase> IncludeEventLineBaseJobAllocations(
                IQueryable<EmployeePaymentEventLineBase> q)
                => EntityFrameworkQueryableExtensions.Include<EmployeePaymentEventLineBase, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentEventFinancialLineJobAllocation>>(q, _ => ((EmployeePaymentEventFinancialLine)_).EmployeePaymentEventFinancialLineJobAllocation);

            /// <summary>
            /// Each of these single-type event line helpers includes the same allocation collection
            /// without a cast, because the query is already typed on the concrete line type that
            /// exposes it.
            /// </summary>
            internal IQueryable<EmployeePaymentEventSuperannuationDeductionAfterTaxLine> IncludeEventSuperannuationDeductionAfterTaxLineJobAllocations(
                IQueryable<EmployeePaymentEventSuperannuationDeductionAfterTaxLine> q)
                => EntityFrameworkQueryableExtensions.Include<EmployeePaymentEventSuperannuationDeductionAfterTaxLine, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentEventFinancialLineJobAllocation>>(q, _ => _.EmployeePaymentEventFinancialLineJobAllocation);

            /// <summary>
            /// Same pattern for before-tax superannuation deduction lines: rows of this type with
            /// no allocations get an empty collection, not null.
            /// </summary>
            internal IQueryable<EmployeePaymentEventSuperannuationDeductionBeforeTaxLine> IncludeEventSuperannuationDeductionBeforeTaxLineJobAllocations(
                IQueryable<EmployeePaymentEventSuperannuationDeductionBeforeTaxLine> q)
                => EntityFrameworkQueryableExtensions.Include<EmployeePaymentEventSuperannuationDeductionBeforeTaxLine, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentEventFinancialLineJobAllocation>>(q, _ => _.EmployeePaymentEventFinancialLineJobAllocation);

            /// <summary>
            /// Same pattern for superannuation expense event lines.
            /// </summary>
            internal IQueryable<EmployeePaymentEventSuperannuationExpenseLine> IncludeEventSuperannuationExpenseLineJobAllocations(
                IQueryable<EmployeePaymentEventSuperannuationExpenseLine> q)
                => EntityFrameworkQueryableExtensions.Include<EmployeePaymentEventSuperannuationExpenseLine, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentEventFinancialLineJobAllocation>>(q, _ => _.EmployeePaymentEventFinancialLineJobAllocation);

            /// <summary>
            /// Same pattern for tax event lines. This is the last event-line helper; the
            /// template-line helpers below follow the same shape with
            /// EmployeePaymentTemplateLineJobAllocation.
            /// </summary>
            internal IQueryable<EmployeePaymentEventTaxLine> IncludeEventTaxLineJobAllocations(
                IQueryable<EmployeePaymentEventTaxLine> q)
                => EntityFrameworkQueryableExtensions.Include<EmployeePaymentEventTaxLine, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentEventFinancialLineJobAllocation>>(q, _ => _.EmployeePaymentEventFinancialLineJobAllocation);

            /// <summary>
            /// Loads the reportable field collection of each payment summary in the same query, as
            /// a single one-level include.
            /// </summary>
            internal IQueryable<EmployeePaymentSummary> IncludePaymentSummaryFields(IQueryable<EmployeePaymentSummary> q) =>
                EntityFrameworkQueryableExtensions.Include<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentSummary, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.ReportableEmployeePaymentSummaryField>>(q, e => e.ReportableEmployeePaymentSummaryField);

            /// <summary>
            /// Builds three paths from one root. Include loads the template's line collection.
            /// ThenInclude continues from the element type of that collection and casts each line
            /// to EmployeePaymentTemplateFinancialLine, so allocations load only for lines of that
            /// type. The final Include is called on the includable query, which starts again at
            /// EmployeePaymentTemplate and adds the template-level allocation collection. A second
            /// ThenInclude there would instead have chained below the line allocations.
            /// </summary>
            internal IQueryable<EmployeePaymentTemplate> IncludeTemplateLinesAndAllocations(IQueryable<EmployeePaymentTemplate> q) => 
               Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.Include<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplate, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateLineBase>>(q, e => e.EmployeePaymentTemplateLine)
                  .ThenInclude<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplate, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateLineBase>, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateLineJobAllocation>>(e => ((EmployeePaymentTemplateFinancialLine)e).EmployeePaymentTemplateLineJobAllocation)
                  .Include<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplate, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateAllocation>>(c => c.EmployeePaymentTemplateAllocation);

            /// <summary>
            /// Includes the line allocations for deduction template lines. The query is already
            /// typed on the concrete line type, so no cast is needed.
            /// </summary>
            internal IQueryable<EmployeePaymentTemplateDeductionLine> IncludeTemplateDeductionLineJobAllocations(
                IQueryable<EmployeePaymentTemplateDeductionLine> q) =>
                  EntityFrameworkQueryableExtensions.Include<EmployeePaymentTemplateDeductionLine, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateLineJobAllocation>>(q, e => e.EmployeePaymentTemplateLineJobAllocation);

            /// <summary>
            /// Same allocation include for expense template lines.
            /// </summary>
            internal IQueryable<EmployeePaymentTemplateExpenseLine> IncludeTemplateExpenseLineJobAllocations(
               IQueryable<EmployeePaymentTemplateExpenseLine> q) =>
                   EntityFrameworkQueryableExtensions.Include<EmployeePaymentTemplateExpenseLine, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateLineJobAllocation>>(q, e => e.EmployeePaymentTemplateLineJobAllocation);

            /// <summary>
            /// Same allocation include for lines typed as financial-and-hourly.
            /// </summary>
            internal IQueryable<EmployeePaymentTemplateFinancialAndHourlyLine> IncludeTemplateFinancialAndHourlyLineJobAllocations(
                IQueryable<EmployeePaymentTemplateFinancialAndHourlyLine> q)
                    => EntityFrameworkQueryableExtensions.Include<EmployeePaymentTemplateFinancialAndHourlyLine, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateLineJobAllocation>>(q, e => e.EmployeePaymentTemplateLineJobAllocation);

            /// <summary>
            /// Same allocation include for template lines typed as
            /// EmployeePaymentTemplateFinancialLine, the type that the base-typed helpers cast to.
            /// </summary>
            internal IQueryable<EmployeePaymentTemplateFinancialLine> IncludeTemplateFinancialLineJobAllocations(
                IQueryable<EmployeePaymentTemplateFinancialLine> q)
                    => EntityFrameworkQueryableExtensions.Include<EmployeePaymentTemplateFinancialLine, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateLineJobAllocation>>(q, e => e.EmployeePaymentTemplateLineJobAllocation);

            /// <summary>
            /// Same allocation include for hourly wages template lines.
            /// </summary>
            internal IQueryable<EmployeePaymentTemplateHourlyWagesLine> IncludeTemplateHourlyWagesLineJobAllocations(
                IQueryable<EmployeePaymentTemplateHourlyWagesLine> q)
                    => EntityFrameworkQueryableExtensions.Include<EmployeePaymentTemplateHourlyWagesLine, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateLineJobAllocation>>(q, e => e.EmployeePaymentTemplateLineJobAllocation);

            /// <summary>
            /// Typed on EmployeePaymentTemplateLine, which exposes the allocation property
            /// directly. Compare the base-typed helper below, which has to cast.
            /// </summary>
            internal IQueryable<EmployeePaymentTemplateLine> IncludeTemplateLineJobAllocations(
                IQueryable<EmployeePaymentTemplateLine> q) =>
                    EntityFrameworkQueryableExtensions.Include<EmployeePaymentTemplateLine, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateLineJobAllocation>>(q, e => e.EmployeePaymentTemplateLineJobAllocation);

            /// <summary>
            /// Base-typed counterpart of the helper above: the cast limits the include to rows that
            /// are EmployeePaymentTemplateFinancialLine. Rows of other line types in the result
            /// keep an unloaded allocation collection.
            /// </summary>
            internal IQueryable<EmployeePaymentTemplateLineBase> IncludeTemplateLineBaseJobAllocations(
                IQueryable<EmployeePaymentTemplateLineBase> q) =>
                    EntityFrameworkQueryableExtensions.Include<EmployeePaymentTemplateLineBase, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateLineJobAllocation>>(q, e => ((EmployeePaymentTemplateFinancialLine)e).EmployeePaymentTemplateLineJobAllocation);

            /// <summary>
            /// Same allocation include for after-tax superannuation deduction template lines.
            /// </summary>
            internal IQueryable<EmployeePaymentTemplateSuperannuationDeductionAfterTaxLine> IncludeTemplateSuperannuationDeductionAfterTaxLineJobAllocations(
                IQueryable<EmployeePaymentTemplateSuperannuationDeductionAfterTaxLine> q) =>
                    EntityFrameworkQueryableExtensions.Include<EmployeePaymentTemplateSuperannuationDeductionAfterTaxLine, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateLineJobAllocation>>(q, e => e.EmployeePaymentTemplateLineJobAllocation);

            /// <summary>
            /// Same allocation include for before-tax superannuation deduction template lines.
            /// </summary>
            internal IQueryable<EmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine> IncludeTemplateSuperannuationDeductionBeforeTaxLineJobAllocations(
                 IQueryable<EmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine> q) =>
                     EntityFrameworkQueryableExtensions.Include<EmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateLineJobAllocation>>(q, e => e.EmployeePaymentTemplateLineJobAllocation);

            /// <summary>
            /// Same allocation include for superannuation expense template lines.
            /// </summary>
            internal IQueryable<EmployeePaymentTemplateSuperannuationExpenseLine> IncludeTemplateSuperannuationExpenseLineJobAllocations(
                IQueryable<EmployeePaymentTemplateSuperannuationExpenseLine> q) =>
                    EntityFrameworkQueryableExtensions.Include<EmployeePaymentTemplateSuperannuationExpenseLine, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateLineJobAllocation>>(q, e => e.EmployeePaymentTemplateLineJobAllocation);

            /// <summary>
            /// Same allocation include for tax template lines.
            /// </summary>
            internal IQueryable<EmployeePaymentTemplateTaxLine> IncludeTemplateTaxLineJobAllocations(
                IQueryable<EmployeePaymentTemplateTaxLine> q) =>
                    EntityFrameworkQueryableExtensions.Include<EmployeePaymentTemplateTaxLine, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateLineJobAllocation>>(q, e => e.EmployeePaymentTemplateLineJobAllocation);

            /// <summary>
            /// Loads the child register rows of each register set in one include, so every parent
            /// comes back with its full collection.
            /// </summary>
            internal IQueryable<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePayrollCategoryRegisters> IncludePayrollCategoryRegister(IQueryable<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePayrollCategoryRegisters> q) =>
                EntityFrameworkQueryableExtensions.Include<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePayrollCategoryRegisters, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePayrollCategoryRegister>>(q, a => a.EmployeePayrollCategoryRegister);

            /// <summary>
            /// Three independent includes from the same root: the details line collection, the
            /// single termination details reference, and the entitlement accrual collection. The
            /// reference navigation is null on employees with no matching row. In EF Core's
            /// single-query mode, two collection includes on one root multiply the joined rows, for
            /// example 10 lines and 4 accruals give 40 rows for one employee before EF Core
            /// collapses them.
            /// </summary>
            internal IQueryable<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePayrollDetails> IncludePayrollDetailsLinesTerminationAndAccruals(IQueryable<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePayrollDetails> q)
                                    => EntityFrameworkQueryableExtensions.Include<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePayrollDetails, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePayrollDetailsLineBase>>(q, e => e.EmployeePayrollDetailsLine)
                                                .Include<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePayrollDetails, global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeeTerminationDetails>(e => e.EmployeeTerminationDetails)
                                                .Include<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePayrollDetails, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePayrollDetailsEntitlementAccrual>>(e => e.EmployeePayrollDetailsEntitlementAccrual);

            /// <summary>
            /// Loads the payroll category rows attached to each history record.
            /// </summary>
            internal IQueryable<EmployeePayrollHistory> IncludePayrollHistoryCategories(IQueryable<EmployeePayrollHistory> q) =>
                EntityFrameworkQueryableExtensions.Include<EmployeePayrollHistory, global::System.Collections.Generic.ICollection<EmployeePayrollHistoryPayrollCategory>>(q, e => e.EmployeePayrollHistoryPayrollCategory);

            /// <summary>
            /// Includes both the linked and the exempt category map collections of each entitlement
            /// category. The second Include restarts at the root, so both maps hang from the
            /// category itself, not from each other.
            /// </summary>
            internal IQueryable<global::VALNEVIK.Huxley.BusinessLayer.Entities.EntitlementPayrollCategory> IncludeEntitlementCategoryMaps(IQueryable<global::VALNEVIK.Huxley.BusinessLayer.Entities.EntitlementPayrollCategory> q)
                                    => EntityFrameworkQueryableExtensions.Include<global::VALNEVIK.Huxley.BusinessLayer.Entities.EntitlementPayrollCategory, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.LinkedPayrollCategoryMap>>(q, e => e.LinkedPayrollCategoryMap)
                                       .Include<global::VALNEVIK.Huxley.BusinessLayer.Entities.EntitlementPayrollCategory, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.ExemptPayrollCategoryMap>>(p => p.ExemptPayrollCategoryMap);

            /// <summary>
            /// Loads the payroll category map collection of each exempt fringe benefit field. The
            /// navigation's name refers to reportable fields, but the root type here is
            /// ExemptFringeBenefitPaymentSummaryField.
            /// </summary>
            internal IQueryable<global::VALNEVIK.Huxley.BusinessLayer.Entities.ExemptFringeBenefitPaymentSummaryField> IncludeReportableFieldCategoryMaps(IQueryable<global::VALNEVIK.Huxley.BusinessLayer.Entities.ExemptFringeBenefitPaymentSummaryField> q) =>
                EntityFrameworkQueryableExtensions.Include<global::VALNEVIK.Huxley.BusinessLayer.Entities.ExemptFringeBenefitPaymentSummaryField, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.ReportablePaymentSummaryFieldPayrollCategoryMap>>(q, r => r.ReportablePaymentSummaryFieldPayrollCategoryMap);

            /// <summary>
            /// Loads the exempt category maps of each expense category. The full namespace on the
            /// call is the same method as the shorter EntityFrameworkQueryableExtensions form used
            /// elsewhere.
            /// </summary>
            internal IQueryable<global::VALNEVIK.Huxley.BusinessLayer.Entities.ExpensePayrollCategory> IncludeExpenseCategoryExemptMaps(IQueryable<global::VALNEVIK.Huxley.BusinessLayer.Entities.ExpensePayrollCategory> q) =>
                Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.Include<global::VALNEVIK.Huxley.BusinessLayer.Entities.ExpensePayrollCategory, global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.ExemptPayrollCategoryMap>>(q, p => p.ExemptPayrollCategoryMap);
        }
    }
}
