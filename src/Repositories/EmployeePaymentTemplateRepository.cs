/*
 * Handles storage and lookup for employee payment templates and their lines. New templates, lines
 * and allocations come from a factory supplied by the base repository and are returned unchanged.
 * Queries find templates by pay run, timesheet or activity slip, or report whether any template or
 * line still references a given employee, payroll category, timesheet entry, activity slip, job or
 * category. Bulk updates set each template's IsActive flag from a list of IDs, and move account
 * IDs from one account to another when two accounts are combined. Methods that take an
 * IDataSession cast it to IUnitOfWork, so the session passed in must be a unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using static VALNEVIK.Huxley.DataAccessLayer.Data.BulkOperations;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Services.API.ValueObjects;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
   /// <summary>
   /// Implements ICombineAccounts explicitly, so CombineAccounts can only be called through that
   /// interface.
   /// </summary>
   public class EmployeePaymentTemplateRepository : 
      Repository<ISAPIEmployeePaymentTemplate>, 
         IEmployeePaymentTemplateRepository,
         ICombineAccounts
   {
      public EmployeePaymentTemplateRepository(IProductProfile profile) 
         : base(profile)
      {
      }

      public IEmployeePaymentTemplate GetNewItem(IEmployeePayrollDetails employeePayrollDetails)
      {
         // The template is built from the employee's payroll details; this repository adds nothing
         // to what the factory returns.
         return Factory.GetNewItem(employeePayrollDetails);
      }

      public IEmployeePaymentTemplateLine GetNewLine()
      {
         return Factory.GetNewLine();
      }

      public IEnumerable<IEmployeePaymentTemplate> GetEmployeePaymentTemplatesByPayRun(IUnitOfWork uow, int payRunId)
      {
         // Where is deferred, so the filter runs only when the caller enumerates the result, and
         // the unit of work must still be usable at that time.
         return uow.GetTable<EmployeePaymentTemplate>().Where(t => t.PayRunId == payRunId);
      }

      private IEmployeePaymentTemplateFactory Factory
      {
         // The as cast yields null if the base repository's factory is not an
         // IEmployeePaymentTemplateFactory, and every GetNew method here would then throw a
         // NullReferenceException.
         get { return GetFactory() as IEmployeePaymentTemplateFactory; }
      }

      public IEnumerable<IEmployeePaymentTemplate> GetEmployeePaymentTemplatesByTimesheetIds(IUnitOfWork uow, IEnumerable<int> timesheetIds)
      {
         // A template matches if at least one of its time allocations has a non-null TimeSheetId
         // in the list. The null check comes before the (int) cast because casting a null int?
         // throws. For example, with IDs {4, 7}, a template whose allocations have TimeSheetId
         // null and 7 matches. An empty list matches nothing.
         return uow.GetTable<EmployeePaymentTemplate>().Where(t => t.EmployeePaymentTemplateTimeAllocation.Any(a => a.TimeSheetId != null && timesheetIds.Contains((int)a.TimeSheetId)));
      }

      public IEnumerable<IEmployeePaymentTemplate> GetEmployeePaymentTemplatesByActivitySlipIds(IUnitOfWork uow, IEnumerable<int> activitySlipIds)
      {
         // Same rule as the timesheet lookup, applied to ActivitySlipId: allocations with no
         // activity slip are skipped before the cast.
         return uow.GetTable<EmployeePaymentTemplate>().Where(t => t.EmployeePaymentTemplateTimeAllocation.Any(a => a.ActivitySlipId != null && activitySlipIds.Contains((int)a.ActivitySlipId)));
      }

      public bool HasReferenceToEmployee(IDataSession ds, int cardId)
      {
         // Returns true when at least one template belongs to the card, whatever its pay run or
         // active state.
         return ((IUnitOfWork)ds).GetTable<EmployeePaymentTemplate>().Count(e => e.CardId == cardId) > 0;
      }

      public bool HasReferenceToDeductionPayrollCategory(IDataSession session, int deductionPayrollCategoryId)
      {
         // OfType narrows the shared line table to deduction lines, so an entitlement or tax line
         // with the same PayrollCategoryId does not count.
         return ((IUnitOfWork)session).GetTable<EmployeePaymentTemplateLineBase>().OfType<EmployeePaymentTemplateDeductionLine>().Count(d => d.PayrollCategoryId == deductionPayrollCategoryId) > 0;
      }

      public bool HasReferenceToEntitlementPayrollCategory(IDataSession session, int entitlementPayrollCategoryId)
      {
         return ((IUnitOfWork)session).GetTable<EmployeePaymentTemplateLineBase>().OfType<EmployeePaymentTemplateEntitlementLine>().Count(d => d.PayrollCategoryId == entitlementPayrollCategoryId) > 0;
      }

      public bool HasReferenceToExpensePayrollCategory(IDataSession session, int expensePayrollCategoryId)
      {
         return ((IUnitOfWork)session).GetTable<EmployeePaymentTemplateLineBase>().OfType<EmployeePaymentTemplateExpenseLine>().Count(d => d.PayrollCategoryId == expensePayrollCategoryId) > 0;
      }

      public bool HasReferenceToHourlyPayrollCategory(IDataSession session, int hourlyPayrollCategoryId)
      {
         return ((IUnitOfWork)session).GetTable<EmployeePaymentTemplateLineBase>().OfType<EmployeePaymentTemplateHourlyWagesLine>().Count(d => d.PayrollCategoryId == hourlyPayrollCategoryId) > 0;
      }

      public bool HasReferenceToSalaryPayrollCategory(IDataSession session, int salaryPayrollCategoryId)
      {
         // Salary categories are matched against lines of type EmployeePaymentTemplateLine.
         return ((IUnitOfWork)session).GetTable<EmployeePaymentTemplateLineBase>().OfType<EmployeePaymentTemplateLine>().Count(d => d.PayrollCategoryId == salaryPayrollCategoryId) > 0;
      }

      public bool HasReferenceToSuperannuationPayrollCategory(IDataSession session, int superannuationPayrollCategoryId)
      {
         IUnitOfWork unitOfWork = (IUnitOfWork)session;
         // Three superannuation line kinds are checked in turn: after-tax deduction, before-tax
         // deduction, then expense. A later query runs only while the count is still zero. For
         // example, after-tax 0 and before-tax 2 means the expense query is skipped and the method
         // returns true.
         int referenceCount = unitOfWork.GetTable<EmployeePaymentTemplateLineBase>().OfType<EmployeePaymentTemplateSuperannuationDeductionAfterTaxLine>().Count(d => d.PayrollCategoryId == superannuationPayrollCategoryId);

         referenceCount = referenceCount == 0 ?
                          unitOfWork.GetTable<EmployeePaymentTemplateLineBase>().OfType<EmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine>().Count(d => d.PayrollCategoryId == superannuationPayrollCategoryId) :
                          referenceCount;

         referenceCount = referenceCount == 0 ?
                          unitOfWork.GetTable<EmployeePaymentTemplateLineBase>().OfType<EmployeePaymentTemplateSuperannuationExpenseLine>().Count(d => d.PayrollCategoryId == superannuationPayrollCategoryId) :
                          referenceCount;

         return referenceCount > 0;
      }

      public bool HasReferenceToTaxPayrollCategory(IDataSession session, int taxPayrollCategoryId)
      {
         return ((IUnitOfWork)session).GetTable<EmployeePaymentTemplateLineBase>().OfType<EmployeePaymentTemplateTaxLine>().Count(d => d.PayrollCategoryId == taxPayrollCategoryId) > 0;
      }

      public bool HasReferenceToTimeSheetEntry(IDataSession session, int timeSheetEntryId)
      {
         // A template counts if any of its time allocations points at the timesheet entry.
         // Allocations without a timesheet are excluded by the null check.
         return ((IUnitOfWork)session).GetTable<EmployeePaymentTemplate>().Count(ept => ept.EmployeePaymentTemplateTimeAllocation.Any(alloc => alloc.TimeSheetId != null && alloc.TimeSheetId == timeSheetEntryId)) > 0;
      }

      public bool HasReferenceToActivitySlip(IDataSession session, int activitySlipId)
      {
         return ((IUnitOfWork)session).GetTable<EmployeePaymentTemplate>().Count(ept => ept.EmployeePaymentTemplateTimeAllocation.Any(alloc => alloc.ActivitySlipId != null && alloc.ActivitySlipId == activitySlipId)) > 0;
      }

      public bool HasReferenceToJob(IDataSession session, int jobId)
      {
         // Only financial lines carry job allocations. The result is true as soon as one such line
         // has an allocation for the job.
         return ((IUnitOfWork)session).GetTable<EmployeePaymentTemplateLineBase>()
                                      .OfType<EmployeePaymentTemplateFinancialLine>()
                                      .Any(l => l.EmployeePaymentTemplateLineJobAllocation.Any(j => j.JobId == jobId));
      }

      public bool HasReferenceToCategoryId(IUnitOfWork uow, int categoryId)
      {
         // Unlike the other reference checks, this one takes the unit of work directly and needs
         // no cast.
         return uow.GetTable<EmployeePaymentTemplate>().Any(e => e.CategoryId == categoryId);
      }

      public ISAPIEmployeePaymentTemplateTaxLine GetNewTaxLine()
      {
         return Factory.GetNewTaxLine();
      }

      public ISAPIEmployeePaymentTemplateEntitlementLine GetNewEntitlementLine()
      {
         return Factory.GetNewEntitlementLine();
      }

      public ISAPIEmployeePaymentTemplateDeductionLine GetNewDeductionLine()
      {
         return Factory.GetNewDeductionLine();
      }

      public ISAPIEmployeePaymentTemplateExpenseLine GetNewExpenseLine()
      {
         return Factory.GetNewExpenseLine();
      }

      public ISAPIEmployeePaymentTemplateHourlyWagesLine GetNewHourlyWagesLine()
      {
         return Factory.GetNewHourlyWagesLine();
      }

      public ISAPIEmployeePaymentTemplateSuperannuationDeductionAfterTaxLine GetNewSuperannuationDeductionAfterTaxLine()
      {
         return Factory.GetNewSuperannuationDeductionAfterTaxLine();
      }

      public ISAPIEmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine GetNewSuperannuationDeductionBeforeTaxLine()
      {
         return Factory.GetNewSuperannuationDeductionBeforeTaxLine();
      }

      public ISAPIEmployeePaymentTemplateSuperannuationExpenseLine GetNewSuperannuationExpenseLine()
      {
         return Factory.GetNewSuperannuationExpenseLine();
      }

      public ISAPIEmployeePaymentTemplateAllocation GetNewEmployeePaymentTemplateAllocation()
      {
         return Factory.GetNewEmployeePaymentTemplateAllocation();
      }

      public ISAPIEmployeePaymentTemplateAllocation GetNewEmployeePaymentTemplateAllocation(decimal amount, AllocationType allocationType, IBankingDetails bankingDetails)
      {
         // The allocation is created with the given amount, allocation type and banking details,
         // exactly as the factory builds it.
         return Factory.GetNewEmployeePaymentTemplateAllocation(amount, allocationType, bankingDetails);
      }

      public ISAPIEmployeePaymentTemplateFinancialLineJobAllocation GetNewEmployeePaymentTemplateLineJobAllocation(int jobId, decimal amount)
      {
         return Factory.GetNewEmployeePaymentTemplateLineJobAllocation(jobId, amount);
      }

      public ISAPIPayRunTimeAllocationData GetNewPayRunTimeAllocationData(int? timesheetId, int? activitySlipId, decimal hoursPaid)
      {
         // Either ID may be null, so an allocation can refer to a timesheet, an activity slip, or
         // neither, along with the hours paid.
         return Factory.GetNewPayRunTimeAllocationData(timesheetId, activitySlipId, hoursPaid);
      }

      public void UpdateActiveEmployeePaymentTemplates(IUnitOfWork unitOfWork, int[] templateIdsToMarkActive)
      {
         // A null array is rejected before any update. An empty array is valid and marks every
         // template inactive.
         if (templateIdsToMarkActive == null)
         {
            throw new ArgumentNullException("templateIdsToMarkActive");
         }

         // If ItemCount reports no rows, there is nothing to update and the method returns early.
         int rowCount = ItemCount(unitOfWork);

         if (rowCount == 0)
         {
            return;
         }

         // Length counts duplicate IDs. With 10 rows and an array of 10 entries covering only 8
         // distinct IDs, the inactive pass below is skipped, and the other 2 rows keep their
         // current IsActive value.
         int templateCount = templateIdsToMarkActive.Length;

         var itemSet = new ItemSetSpecifier<EmployeePaymentTemplate, int>
                       {
                          IncludeItems = true,
                          PropertySelector = employeePaymentTemplate => employeePaymentTemplate.RecordID,
                          Values = templateIdsToMarkActive
                       };

         // The active pass runs only when there are IDs, and sets IsActive true for every row
         // whose RecordID is in the list.
         if (templateCount > 0)
         {
            unitOfWork.UpdateSet(
                                 null,
                                 itemSet,
                                 new ColumnAssignment<EmployeePaymentTemplate, bool>(
                                    e => e.IsActive,
                                    true,
                                    unitOfWork.Connection));
         }

         // When the IDs are at least as many as the rows, no rows are assumed to be left to
         // deactivate. For example, 10 rows and 3 IDs leave 7, so the inactive pass runs.
         if (rowCount - templateCount <= 0)
         {
            return;
         }

         // The same specifier is reused with IncludeItems off, so this update targets the rows
         // whose RecordID is not in the list and sets IsActive false.
         itemSet.IncludeItems = false;
         unitOfWork.UpdateSet(
                              null,
                              itemSet,
                              new ColumnAssignment<EmployeePaymentTemplate, bool>(
                                 e => e.IsActive,
                                 false,
                                 unitOfWork.Connection));
      }

      /// <summary>
      /// Every line referring to the secondary account is repointed to the primary one within the
      /// given unit of work. Each UpdateSet changes one column on one line interface.
      /// </summary>
      void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
      {
         // update top level account
         unitOfWork.UpdateSet<EmployeePaymentTemplateLineBase, IEmployeePaymentTemplateFinancialLine>(
            e => e.AccountId == accountPair.SecondaryAccountId,
            new ColumnAssignment<IEmployeePaymentTemplateFinancialLine, int?>(
               e => e.AccountId,
               accountPair.PrimaryAccountId,
               unitOfWork.Connection));

         // update sub level accounts
         unitOfWork.UpdateSet<EmployeePaymentTemplateLineBase, IEmployeePaymentTemplateSuperannuationExpenseLine>(
            e => e.ExpenseAccountId == accountPair.SecondaryAccountId,
            new ColumnAssignment<IEmployeePaymentTemplateSuperannuationExpenseLine, int?>(
               e => e.ExpenseAccountId,
               accountPair.PrimaryAccountId,
               unitOfWork.Connection));

         // Expense lines keep their own ExpenseAccountId separate from AccountId. A line whose two
         // columns both held the secondary account ends up with both set to the primary account.
         unitOfWork.UpdateSet<EmployeePaymentTemplateLineBase, IEmployeePaymentTemplateExpenseLine>(
            e => e.ExpenseAccountId == accountPair.SecondaryAccountId,
            new ColumnAssignment<IEmployeePaymentTemplateExpenseLine, int?>(
               e => e.ExpenseAccountId,
               accountPair.PrimaryAccountId,
               unitOfWork.Connection));
      }
   }
}
