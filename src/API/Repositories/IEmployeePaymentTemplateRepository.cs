/*
 * Declares storage and construction for employee payment templates and their lines. A new template
 * is built from an IEmployeePayrollDetails. Separate factories return each kind of line (tax,
 * entitlement, deduction, expense, hourly wages, and superannuation before tax, after tax and
 * expense), plus allocations, job allocations and pay run time data. The HasReference checks take
 * an id and return a bool. The pay run, timesheet and activity slip lookups and
 * UpdateActiveEmployeePaymentTemplates take a unit of work.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.API.ValueObjects;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
    using VALNEVIK.Huxley.Services.API.ValueObjects;
    using System.Collections.Generic;

    /// <summary>
    /// This is a special kind of entity repository that doesn't use the entity_EntityCode naming convention
    /// </summary>
    public interface IEmployeePaymentTemplateRepository : IRepository<ISAPIEmployeePaymentTemplate>
    {
        /// <summary>
        /// The new modifier marks this as hiding an inherited GetNewItem member, so code that holds
        /// only an IRepository reference reaches the inherited member, not this one.
        /// </summary>
        new IEmployeePaymentTemplate GetNewItem(IEmployeePayrollDetails employeePayrollDetails);

        IEmployeePaymentTemplateLine GetNewLine();

        bool HasReferenceToEmployee(IDataSession session, int cardId);

        bool HasReferenceToDeductionPayrollCategory(IDataSession session, int deductionPayrollCategoryId);

        bool HasReferenceToEntitlementPayrollCategory(IDataSession session, int entitlementPayrollCategoryId);

        IEnumerable<IEmployeePaymentTemplate> GetEmployeePaymentTemplatesByPayRun(IUnitOfWork uow, int payRunId);

        IEnumerable<IEmployeePaymentTemplate> GetEmployeePaymentTemplatesByTimesheetIds(IUnitOfWork uow, IEnumerable<int> timesheetIds);

        IEnumerable<IEmployeePaymentTemplate> GetEmployeePaymentTemplatesByActivitySlipIds(IUnitOfWork uow, IEnumerable<int> activitySlipIds);

        bool HasReferenceToExpensePayrollCategory(IDataSession session, int expensePayrollCategoryId);
        
        bool HasReferenceToHourlyPayrollCategory(IDataSession session, int hourlyPayrollCategoryId);

        bool HasReferenceToSalaryPayrollCategory(IDataSession session, int salaryPayrollCategoryId);

        bool HasReferenceToSuperannuationPayrollCategory(IDataSession session, int superannuationPayrollCategoryId);

        bool HasReferenceToTaxPayrollCategory(IDataSession session, int taxPayrollCategoryId);
        
        bool HasReferenceToTimeSheetEntry(IDataSession session, int timeSheetEntryId);

        bool HasReferenceToActivitySlip(IDataSession session, int activitySlipId);

        bool HasReferenceToJob(IDataSession session, int jobId);

        /// <summary>
        /// Unlike the other HasReference checks in this interface, this one takes an IUnitOfWork
        /// instead of an IDataSession.
        /// </summary>
        bool HasReferenceToCategoryId(IUnitOfWork session, int categoryId);

        /// <summary>
        /// Takes the template ids to mark active as one array within the caller's unit of work and
        /// returns nothing.
        /// </summary>
        void UpdateActiveEmployeePaymentTemplates(IUnitOfWork unitOfWork, int[] templateIdsToMarkActive);

        ISAPIEmployeePaymentTemplateTaxLine GetNewTaxLine();
        
        ISAPIEmployeePaymentTemplateEntitlementLine GetNewEntitlementLine();

        ISAPIEmployeePaymentTemplateDeductionLine GetNewDeductionLine();

        ISAPIEmployeePaymentTemplateExpenseLine GetNewExpenseLine();

        ISAPIEmployeePaymentTemplateHourlyWagesLine GetNewHourlyWagesLine();

        ISAPIEmployeePaymentTemplateSuperannuationDeductionAfterTaxLine GetNewSuperannuationDeductionAfterTaxLine();

        ISAPIEmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine GetNewSuperannuationDeductionBeforeTaxLine();

        ISAPIEmployeePaymentTemplateSuperannuationExpenseLine GetNewSuperannuationExpenseLine();

        ISAPIEmployeePaymentTemplateAllocation GetNewEmployeePaymentTemplateAllocation();

        /// <summary>
        /// Overload of the parameterless allocation factory that receives the amount,
        /// AllocationType and IBankingDetails up front.
        /// </summary>
        ISAPIEmployeePaymentTemplateAllocation GetNewEmployeePaymentTemplateAllocation(decimal amount, AllocationType allocationType, IBankingDetails bankingDetails);

        /// <summary>
        /// Each call takes exactly one job id and one amount.
        /// </summary>
        ISAPIEmployeePaymentTemplateFinancialLineJobAllocation GetNewEmployeePaymentTemplateLineJobAllocation(int jobId, decimal amount);

        /// <summary>
        /// Both source ids are nullable, so the data may name a timesheet, an activity slip or
        /// neither, always alongside the hours paid.
        /// </summary>
        ISAPIPayRunTimeAllocationData GetNewPayRunTimeAllocationData(int? timesheetId, int? activitySlipId, decimal hoursPaid);
    }
}
