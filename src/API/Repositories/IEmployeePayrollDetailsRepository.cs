/*
 * Declares the data-access contract for employee payroll details, built on the generic
 * IRepository<ISAPIEmployeePayrollDetails> and IRepositoryBase contracts. Its members fall into
 * three groups. Parameterless factories return new detail lines of each PayrollAU line kind.
 * Lookups and checks find payroll details that point at a payroll category, classification,
 * superannuation fund, account, employee category, job or tax table. A pay-history calculation
 * produces per-category registers. Apart from the GetNew factories, each member takes an
 * IDataSession as its first argument, except FetchRecordGivenUid, which takes a
 * BusinessLayer.Core.IUnitOfWork.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Adds payroll-details members on top of the generic repository operations inherited from
    /// IRepository and IRepositoryBase.
    /// </summary>
    public interface IEmployeePayrollDetailsRepository : IRepository<VALNEVIK.Huxley.Services.API.Entities.ISAPIEmployeePayrollDetails>, IRepositoryBase
    {
        /// <summary>
        /// GetNewSalaryLine through GetNewUserDefinedSuperannuationExpenseLine take no arguments at
        /// all. Any category, amount or parent record therefore has to be set by the caller on the
        /// returned line.
        /// </summary>
        VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsLine GetNewSalaryLine();
        VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsTaxLine GetNewTaxLine();
        VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsHourlyWagesLine GetNewHourlyLine();
        VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsDeductionLine GetNewDeductionLine();
        VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsEntitlementLine GetNewEntitlementLine();
        VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsExpenseLine GetNewExpenseLine();
        VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsUserDefinedDeductionLine GetNewUserDefinedDeductionLine();
        VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsUserDefinedEntitlementLine GetNewUserDefinedEntitlementLine();
        VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsSuperannuationDeductionAfterTaxLine GetNewSuperannuationDeductionAfterTaxLine();
        VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsSuperannuationDeductionBeforeTaxLine GetNewSuperannuationDeductionBeforeTaxLine();
        VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsSuperannuationExpenseLine GetNewSuperannuationExpenseLine();
        VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsUserDefinedSuperannuationDeductionAfterTaxLine GetNewUserDefinedSuperannuationDeductionAfterTaxLine();
        VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsUserDefinedSuperannuationDeductionBeforeTaxLine GetNewUserDefinedSuperannuationDeductionBeforeTaxLine();
        VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsUserDefinedSuperannuationExpenseLine GetNewUserDefinedSuperannuationExpenseLine();
        /// <summary>
        /// Unlike the line factories, the accrual factory is given the entitlement payroll category
        /// id and the payroll year, so each new accrual is tied to one category and one year when
        /// it is created.
        /// </summary>
        VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsEntitlementAccrual GetNewEntitlementAccrual(int entitlementPayrollCategoryId, int payrollYear);
        /// <summary>
        /// Returns a single record rather than a sequence, found by employee id within the given
        /// session.
        /// </summary>
        ISAPIEmployeePayrollDetails GetEmployeePayrollDetailsByEmployee(IDataSession dataSession, int employeeId);
        /// <summary>
        /// The HasReference and HasReferencedTo members return only a bool. They tell whether at
        /// least one reference exists, but not which records hold it. The Get members below return
        /// the records themselves.
        /// </summary>
        bool HasReferenceToDeductionPayrollCategory(IDataSession session, int deductionPayrollCategoryId);
        bool HasReferenceToEntitlementPayrollCategory(IDataSession session, int entitlementPayrollCategoryId);
        bool HasReferenceToWagesPayrollCategory(IDataSession session, int hourlyWagesPayrollCategoryId);
        /// <summary>
        /// Returns the details records whose entitlement accruals point at the category, where
        /// HasReferenceToEntitlementPayrollCategory only answers yes or no.
        /// </summary>
        IEnumerable<ISAPIEmployeePayrollDetails> GetEmployeePayrollDetailsByReferencedEntitlementAccrualsPayrollCategory(IDataSession ds, int entitlementPayrollCategoryId);
        bool HasReferenceToExpensePayrollCategory(IDataSession session, int expensePayrollCategoryId);
        bool HasReferencedToEmploymentClassification(IDataSession session, int employmentClassificationId);
        bool HasReferenceToSuperannuationPayrollCategory(IDataSession session, int superannuationPayrollCategoryId);
        IEnumerable<ISAPIEmployeePayrollDetails> GetByEmploymentClassification(IDataSession dataSession, int employmentClassificationId);
        bool HasReferencedToSuperannuationFund(IDataSession session, int superannuationFundId);
        bool HasReferenceToAccount(IDataSession dataSession, int accountId);
        IEnumerable<ISAPIEmployeePayrollDetails> GetBySuperannuationFund(IDataSession dataSession, int superannuationFundId);
        bool HasReferencedToCategory(IDataSession session, int cateogryId);
        IEnumerable<ISAPIEmployeePayrollDetails> GetByEmployeeCategory(IDataSession dataSession, int categoryId);
        /// <summary>
        /// Batch form of GetEmployeePayrollDetailsByEmployee, taking many employee ids in one call.
        /// </summary>
        IEnumerable<ISAPIEmployeePayrollDetails> GetByEmployeeIds(IDataSession dataSession, IEnumerable<int> employeeIds);
        /// <summary>
        /// The GetEmployeesWith...DetailLine members return employee ids rather than details
        /// records. They are keyed on an IBasicPayrollCategoryRef instead of a plain int id.
        /// </summary>
        IEnumerable<int> GetEmployeesWithWagesDetailLine(IDataSession dataSession, IBasicPayrollCategoryRef payrollCategoryRef);
        IEnumerable<int> GetEmployeesWithTaxDetailLine(IDataSession dataSession, IBasicPayrollCategoryRef payrollCategoryRef);
        IEnumerable<int> GetEmployeesWithExpenseDetailLine(IDataSession dataSession, IBasicPayrollCategoryRef payrollCategoryRef);
        IEnumerable<int> GetEmployeesWithEntitlementDetailLine(IDataSession dataSession, IBasicPayrollCategoryRef payrollCategoryRef);
        IEnumerable<int> GetEmployeesWithDeductionDetailLine(IDataSession dataSession, IBasicPayrollCategoryRef payrollCategoryRef);
        /// <summary>
        /// The Contains checks take the lines to inspect as an IList argument, together with the
        /// session. The lines are passed in rather than looked up by employee or record id.
        /// </summary>
        bool ContainsSalaryWagesSystemCategoryLine(IDataSession dataSession, IList<VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsLineBase> lines);
        bool ContainsHourlyWagesSystemCategoryLine(IDataSession dataSession, IList<VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsLineBase> lines);
        bool ContainsNotTransitinedLumpSumE(IDataSession dataSession, IList<VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsLineBase> lines);
        IEnumerable<ISAPIEmployeePayrollDetails> GetEmployeePayrollDetailsWithDeductionLine(IDataSession dataSession, int deductionPayrollCategoryId);
        IEnumerable<ISAPIEmployeePayrollDetails> GetEmployeePayrollDetailsWithEntitlementLine(IDataSession dataSession, int entitlementPayrollCategoryId);
        IEnumerable<ISAPIEmployeePayrollDetails> GetEmployeePayrollDetailsWithSuperannuationLine(IDataSession dataSession, int superannuationPayrollCategoryId);
        IEnumerable<ISAPIEmployeePayrollDetails> GetEmployeePayrollDetailsWithJobId(IDataSession dataSession, int jobId);
        IEnumerable<int> GetEmployeesWithSuperExpenseDetailLine(IDataSession dataSession, IBasicPayrollCategoryRef payrollCategoryRef);
        IEnumerable<int> GetEmployeesWithSuperDeductionAfterTaxDetailLine(IDataSession dataSession, IBasicPayrollCategoryRef payrollCategoryRef);
        IEnumerable<int> GetEmployeesWithSuperDeductionBeforeTaxDetailLine(IDataSession dataSession, IBasicPayrollCategoryRef payrollCategoryRef);
        /// <summary>
        /// Return employee ids by pay basis, hourly or salary, with no filter argument besides the
        /// session.
        /// </summary>
        IEnumerable<int> GetEmployeesOnHourlyBasisPayroll(IDataSession dataSession);
        IEnumerable<int> GetEmployeesOnSalaryBasisPayroll(IDataSession dataSession);
        /// <summary>
        /// Takes an Int32 array of record ids, whereas GetByEmployeeIds takes employee ids.
        /// </summary>
        IEnumerable<ISAPIEmployeePayrollDetails> GetItemsByIds(IDataSession dataSession, Int32[] ids);
        /// <summary>
        /// This member and FetchRecordGivenUid return
        /// VALNEVIK.Huxley.API.Entities.IEmployeePayrollDetails, while most members here return
        /// ISAPIEmployeePayrollDetails.
        /// </summary>
        IEnumerable<VALNEVIK.Huxley.API.Entities.IEmployeePayrollDetails> GetItemsByTaxTable(IDataSession ds, int taxTableId);
        /// <summary>
        /// Finds one record by Guid. It is the only member here that works through a
        /// BusinessLayer.Core.IUnitOfWork instead of an IDataSession.
        /// </summary>
        VALNEVIK.Huxley.API.Entities.IEmployeePayrollDetails FetchRecordGivenUid(BusinessLayer.Core.IUnitOfWork session, Guid uid);

        /// <summary>
        /// Produces per-category register entries for one employee in one payroll year. The caller
        /// supplies both the year number and that year's start date.
        /// </summary>
        IEnumerable<EmployeePayrollCategoryRegisters> CalculatePayHistory(IDataSession dataSession, int employeeId, int payrollYear, DateTime payrollYearStart);
    }
}
