/*
 * Answers lookups over employee payroll detail records and their typed detail lines, creates new
 * blank lines through an entity factory, and rebuilds twelve-month pay history per payroll
 * category. Every data method casts the given IDataSession to IUnitOfWork, so callers must pass a
 * session that implements it. The HasReference and Contains methods return only whether some row
 * matches an id. The GetBy, GetItems and GetEmployees methods return the matching records or
 * employee ids. CalculatePayHistory merges stored monthly register rows with activity totals that
 * GetCalculatedMonthlyAmountsByCategory sums through a raw SQL query run with Dapper on the same
 * connection.
 */
using VALNEVIK.Huxley.API;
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
using Dapper;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Also implements ICombineAccounts, so an account merge can move wages expense account
    /// references off the account being merged away.
    /// </summary>
    public class EmployeePayrollDetailsRepository : Repository<ISAPIEmployeePayrollDetails>,
                                                    IEmployeePayrollDetailsRepository,
                                                    ICombineAccounts
    {
        /// <summary>
        /// Protected, so instances can only be made through a subclass; the profile is passed to
        /// the base repository, which supplies GetFactory.
        /// </summary>
        protected EmployeePayrollDetailsRepository(IProductProfile profile) : base(profile)
        {
        }
        
        /// <summary>
        /// Uses an `as` cast, so if GetFactory returns something that is not an
        /// IEmployeePayrollDetailsFactory this is null and every GetNew method below throws
        /// NullReferenceException.
        /// </summary>
        private IEmployeePayrollDetailsFactory Factory => GetFactory() as IEmployeePayrollDetailsFactory;

        /// <summary>
        /// Explicit interface implementation, reachable only through an ICombineAccounts reference.
        /// </summary>
        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            // Runs one set-based update in the unit of work: every record whose
            // WagesExpenseAccountId equals the secondary account gets the primary account id.
            // After it, HasReferenceToAccount with the secondary id returns false unless new rows
            // are added.
            unitOfWork.UpdateSet<EmployeePayrollDetails, EmployeePayrollDetails>(
                   _x => _x.WagesExpenseAccountId == accountPair.SecondaryAccountId,
                   new ColumnAssignment<EmployeePayrollDetails, int?>(_x => _x.WagesExpenseAccountId, accountPair.PrimaryAccountId, unitOfWork.Connection));
        }

        /// <summary>
        /// Each GetNew method here and further down forwards to the factory of the same name and
        /// does not touch the session.
        /// </summary>
        public IEmployeePayrollDetailsLine GetNewSalaryLine()
        {
            return this.Factory.GetNewSalaryLine();
        }
        public IEmployeePayrollDetailsTaxLine GetNewTaxLine()
        {
            return this.Factory.GetNewTaxLine();
        }

        public IEmployeePayrollDetailsHourlyWagesLine GetNewHourlyLine()
        {
            return this.Factory.GetNewHourlyLine();
        }

        public IEmployeePayrollDetailsDeductionLine GetNewDeductionLine()
        {
            return this.Factory.GetNewDeductionLine();
        }

        public IEmployeePayrollDetailsEntitlementLine GetNewEntitlementLine()
        {
            return this.Factory.GetNewEntitlementLine();
        }
        public IEmployeePayrollDetailsExpenseLine GetNewExpenseLine()
        {
            return this.Factory.GetNewExpenseLine();
        }
        public IEmployeePayrollDetailsUserDefinedDeductionLine GetNewUserDefinedDeductionLine()
        {
            return this.Factory.GetNewUserDefinedDeductionLine();
        }
        public IEmployeePayrollDetailsUserDefinedEntitlementLine GetNewUserDefinedEntitlementLine()
        {
            return Factory.GetNewUserDefinedEntitlementLine();
        }
        /// <summary>
        /// FirstOrDefault, so an unknown uid gives null rather than an exception.
        /// </summary>
        public IEmployeePayrollDetails FetchRecordGivenUid(IUnitOfWork session, Guid uid)
        {
            return session.GetTable<EmployeePayrollDetails>().FirstOrDefault(x => x.UID == uid);
        }

        /// <summary>
        /// Expects at most one payroll details record per employee. Returns null when the employee
        /// has none.
        /// </summary>
        public ISAPIEmployeePayrollDetails GetEmployeePayrollDetailsByEmployee(IDataSession dataSession, int employeeId)
        {   
            try
            {
                // SingleOrDefault throws InvalidOperationException when two or more records match,
                // and the catch below turns that into the application's own exception.
                return ((IUnitOfWork)dataSession).GetTable<EmployeePayrollDetails>().SingleOrDefault(e => e.EmployeeId == employeeId);
            }
            catch (InvalidOperationException)
            {
                string message = string.Format("More than one EmployeePayrollDetails exists for employeeId = {0}", employeeId);

                // Any InvalidOperationException raised inside the try is reported with this
                // duplicate-record message and the code ExceptionCodes.OneToOnrFailed.
                throw new HuxleyApplicationException(ExceptionCodes.OneToOnrFailed, message);
            }
        }
        /// <summary>
        /// Checks both the standard and the user-defined deduction line subtypes, since either may
        /// point at a deduction payroll category.
        /// </summary>
        public bool HasReferenceToDeductionPayrollCategory(IDataSession session, int deductionPayrollCategoryId)
        {
            var uow = (IUnitOfWork)session;

            // The || short-circuits, so the second query runs only when no standard deduction line
            // matches.
            return ((from x in uow.GetTable<EmployeePayrollDetailsLineBase>().OfType<EmployeePayrollDetailsDeductionLine>() where x.PayrollCategoryId == deductionPayrollCategoryId select x).Any()) ||
                   ((from x in uow.GetTable<EmployeePayrollDetailsLineBase>().OfType<EmployeePayrollDetailsUserDefinedDeductionLine>() where x.PayrollCategoryId == deductionPayrollCategoryId select x).Any());
        }

        /// <summary>
        /// Same pattern as the deduction check, covering standard and user-defined entitlement
        /// lines.
        /// </summary>
        public bool HasReferenceToEntitlementPayrollCategory(IDataSession session, int entitlementPayrollCategoryId)
        {
            var uow = (IUnitOfWork)session;

            return ((from x in uow.GetTable<EmployeePayrollDetailsLineBase>().OfType<EmployeePayrollDetailsEntitlementLine>() where x.PayrollCategoryId == entitlementPayrollCategoryId select x).Any()) ||
                   ((from x in uow.GetTable<EmployeePayrollDetailsLineBase>().OfType<EmployeePayrollDetailsUserDefinedEntitlementLine>() where x.PayrollCategoryId == entitlementPayrollCategoryId select x).Any());
        }

        /// <summary>
        /// Wages can sit on hourly lines or on EmployeePayrollDetailsLine, the type
        /// GetNewSalaryLine builds, so both are checked and hourly lines are queried first.
        /// </summary>
        public bool HasReferenceToWagesPayrollCategory(IDataSession session, int wagesPayrollCategoryId)
        {
            var uow = (IUnitOfWork)session;

            return ((from x in uow.GetTable<EmployeePayrollDetailsLineBase>().OfType<EmployeePayrollDetailsHourlyWagesLine>() where x.PayrollCategoryId == wagesPayrollCategoryId select x).Any() ||
                   ((from x in uow.GetTable<EmployeePayrollDetailsLineBase>().OfType<EmployeePayrollDetailsLine>() where x.PayrollCategoryId == wagesPayrollCategoryId select x).Any()));
        }

        /// <summary>
        /// Looks at the entitlement accrual collection of each record, not at its detail lines. The
        /// result is materialised with ToList before return.
        /// </summary>
        public IEnumerable<ISAPIEmployeePayrollDetails> GetEmployeePayrollDetailsByReferencedEntitlementAccrualsPayrollCategory(IDataSession ds, int entitlementPayrollCategoryId)
        {
            return ((IUnitOfWork)ds).GetTable<EmployeePayrollDetails>().Where(epd => epd.EmployeePayrollDetailsEntitlementAccrual.Any(ea => ea.EntitlementPayrollCategoryId == entitlementPayrollCategoryId)).ToList();
        }

        /// <summary>
        /// Only one line subtype carries expense categories here, so a single query suffices.
        /// </summary>
        public bool HasReferenceToExpensePayrollCategory(IDataSession session, int expensePayrollCategoryId)
        {
            var uow = (IUnitOfWork)session;
             
            return ((from x in uow.GetTable<EmployeePayrollDetailsLineBase>().OfType<EmployeePayrollDetailsExpensesLine>() 
                            where x.PayrollCategoryId == expensePayrollCategoryId 
                            select x).Any());
        }

        /// <summary>
        /// Compares the classification id on the header record; detail lines are not involved.
        /// </summary>
        public bool HasReferencedToEmploymentClassification(IDataSession session, int employmentClassificationId)
        {
            var uow = (IUnitOfWork)session;

            return uow.GetTable<EmployeePayrollDetails>().Any(d => d.EmploymentClassificationId == employmentClassificationId);
        }

        /// <summary>
        /// Six queries in order: standard after-tax, before-tax and expense superannuation lines,
        /// then the three user-defined forms. Evaluation stops at the first that finds a row.
        /// </summary>
        public bool HasReferenceToSuperannuationPayrollCategory(IDataSession session, int superannuationPayrollCategoryId)
        {   
            var uow = (IUnitOfWork)session;

            return ((from x in uow.GetTable<EmployeePayrollDetailsLineBase>().OfType<EmployeePayrollDetailsSuperannuationDeductionAfterTaxLine>() where x.PayrollCategoryId == superannuationPayrollCategoryId select x).Any()) ||
                ((from x in uow.GetTable<EmployeePayrollDetailsLineBase>().OfType<EmployeePayrollDetailsSuperannuationDeductionBeforeTaxLine>() where x.PayrollCategoryId == superannuationPayrollCategoryId select x).Any()) ||
                ((from x in uow.GetTable<EmployeePayrollDetailsLineBase>().OfType<EmployeePayrollDetailsSuperannuationExpenseLine>() where x.PayrollCategoryId == superannuationPayrollCategoryId select x).Any()) ||
                ((from x in uow.GetTable<EmployeePayrollDetailsLineBase>().OfType<EmployeePayrollDetailsUserDefinedSuperannuationDeductionAfterTaxLine>() where x.PayrollCategoryId == superannuationPayrollCategoryId select x).Any()) ||
                ((from x in uow.GetTable<EmployeePayrollDetailsLineBase>().OfType<EmployeePayrollDetailsUserDefinedSuperannuationDeductionBeforeTaxLine>() where x.PayrollCategoryId == superannuationPayrollCategoryId select x).Any()) ||
                ((from x in uow.GetTable<EmployeePayrollDetailsLineBase>().OfType<EmployeePayrollDetailsUserDefinedSuperannuationExpenseLine>() where x.PayrollCategoryId == superannuationPayrollCategoryId select x).Any());
        }

        /// <summary>
        /// Returns a materialised list, so later changes to the session do not alter the result.
        /// </summary>
        public IEnumerable<ISAPIEmployeePayrollDetails> GetByEmploymentClassification(IDataSession dataSession, int employmentClassificationId)
        {
            return ((IUnitOfWork)dataSession).GetTable<EmployeePayrollDetails>()
                                             .Where(d => d.EmploymentClassificationId == employmentClassificationId)
                                             .ToList();
        }        

        /// <summary>
        /// Checks the fund id held on the header record.
        /// </summary>
        public bool HasReferencedToSuperannuationFund(IDataSession session, int superannuationFundId)
        {
            var uow = (IUnitOfWork)session;

            return uow.GetTable<EmployeePayrollDetails>().Any(d => d.SuperannuationFundId == superannuationFundId);
        }

        /// <summary>
        /// Looks only at WagesExpenseAccountId, the same column CombineAccounts rewrites.
        /// </summary>
        public bool HasReferenceToAccount(IDataSession dataSession, int accountId)
        {
            var uow = (IUnitOfWork)dataSession;
            return uow.GetTable<EmployeePayrollDetails>().Any(p => p.WagesExpenseAccountId == accountId);
        }

        /// <summary>
        /// Materialised list of every record whose header points at the given superannuation fund.
        /// </summary>
        public IEnumerable<ISAPIEmployeePayrollDetails> GetBySuperannuationFund(IDataSession dataSession, int superannuationFundId)
        {
            return ((IUnitOfWork)dataSession).GetTable<EmployeePayrollDetails>().Where(d => d.SuperannuationFundId == superannuationFundId).ToList();
        }

        /// <summary>
        /// Compares the header's CategoryId with the given id.
        /// </summary>
        public bool HasReferencedToCategory(IDataSession session, int cateogryId)
        {
            return ((IUnitOfWork)session).GetTable<EmployeePayrollDetails>().Any(d => d.CategoryId == cateogryId);
        }

        /// <summary>
        /// Materialised list of every record with the given CategoryId.
        /// </summary>
        public IEnumerable<ISAPIEmployeePayrollDetails> GetByEmployeeCategory(IDataSession dataSession, int categoryId)
        {
            var uow = ((IUnitOfWork)dataSession);

            IEnumerable<ISAPIEmployeePayrollDetails> recs = uow.GetTable<EmployeePayrollDetails>().Where(d => d.CategoryId == categoryId).ToList();

            return recs;
        }

        /// <summary>
        /// Filters by membership in employeeIds within the query, and returns a list with one
        /// record per matching row.
        /// </summary>
        public IEnumerable<ISAPIEmployeePayrollDetails> GetByEmployeeIds(IDataSession dataSession, IEnumerable<int> employeeIds)
        {
            var uow = (IUnitOfWork)dataSession;
            return uow.GetTable<EmployeePayrollDetails>().Where(e => employeeIds.Contains(e.EmployeeId)).ToList();
        }

        /// <summary>
        /// Returns each employee at most once, via Distinct, whose record holds a salary line or an
        /// hourly line for the category.
        /// </summary>
        public IEnumerable<int> GetEmployeesWithWagesDetailLine(IDataSession dataSession, IBasicPayrollCategoryRef payrollCategoryRef)
        {
            var uow = (IUnitOfWork)dataSession;
            // Both line subtypes are tested inside one predicate, so one query covers both, unlike
            // the two-query Union methods below.
            return uow.GetTable<EmployeePayrollDetails>().Where(e => e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsLine>().Any(l => l.PayrollCategoryId == payrollCategoryRef.PayrollCategoryId) || e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsHourlyWagesLine>().Any(l => l.PayrollCategoryId == payrollCategoryRef.PayrollCategoryId)).Select(e => e.EmployeeId).Distinct().ToList();
        }

        /// <summary>
        /// Employee ids, each at most once, for records that hold a tax line with the given
        /// category.
        /// </summary>
        public IEnumerable<int> GetEmployeesWithTaxDetailLine(IDataSession dataSession, IBasicPayrollCategoryRef payrollCategoryRef)
        {
            var uow = (IUnitOfWork)dataSession;
            return uow.GetTable<EmployeePayrollDetails>().Where(e => e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsTaxLine>().Any(l => l.PayrollCategoryId == payrollCategoryRef.PayrollCategoryId)).Select(e => e.EmployeeId).Distinct().ToList();
        }

        public IEnumerable<int> GetEmployeesWithExpenseDetailLine(IDataSession dataSession, IBasicPayrollCategoryRef payrollCategoryRef)
        {
            var uow = (IUnitOfWork)dataSession;
            return uow.GetTable<EmployeePayrollDetails>().Where(e => e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsExpensesLine>().Any(l => l.PayrollCategoryId == payrollCategoryRef.PayrollCategoryId)).Select(e => e.EmployeeId).Distinct().ToList();
        }

        /// <summary>
        /// Runs two queries, one per line subtype, then merges them in memory.
        /// </summary>
        public IEnumerable<int> GetEmployeesWithEntitlementDetailLine(IDataSession dataSession, IBasicPayrollCategoryRef payrollCategoryRef)
        {
            var uow = (IUnitOfWork)dataSession;

            // Example: if standard lines give employees {3, 5} and user-defined lines give {5, 8},
            // Union below returns 3, 5 and 8 with 5 listed once.
            var lst1 = uow.GetTable<EmployeePayrollDetails>().Where(e => e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsEntitlementLine>().Any(l => l.PayrollCategoryId == payrollCategoryRef.PayrollCategoryId)).Select(e => e.EmployeeId).Distinct().ToList();
            var lst2 = uow.GetTable<EmployeePayrollDetails>().Where(e => e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsUserDefinedEntitlementLine>().Any(l => l.PayrollCategoryId == payrollCategoryRef.PayrollCategoryId)).Select(e => e.EmployeeId).Distinct().ToList();

            return lst1.Union(lst2).ToList();
        }
        /// <summary>
        /// Same two-query and Union pattern as entitlements, for standard and user-defined
        /// deduction lines.
        /// </summary>
        public IEnumerable<int> GetEmployeesWithDeductionDetailLine(IDataSession dataSession, IBasicPayrollCategoryRef payrollCategoryRef)
        {
            var uow = (IUnitOfWork)dataSession;

            var lst1 = uow.GetTable<EmployeePayrollDetails>().Where(e => e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsDeductionLine>().Any(l => l.PayrollCategoryId == payrollCategoryRef.PayrollCategoryId)).Select(e => e.EmployeeId).Distinct().ToList();
            var lst2 = uow.GetTable<EmployeePayrollDetails>().Where(e => e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsUserDefinedDeductionLine>().Any(l => l.PayrollCategoryId == payrollCategoryRef.PayrollCategoryId)).Select(e => e.EmployeeId).Distinct().ToList();

            return lst1.Union(lst2).ToList();
        }
        /// <summary>
        /// Union of employees holding a standard or user-defined superannuation expense line for
        /// the category.
        /// </summary>
        public IEnumerable<int> GetEmployeesWithSuperExpenseDetailLine(IDataSession dataSession, IBasicPayrollCategoryRef payrollCategoryRef)
        {
            var uow = (IUnitOfWork)dataSession;

            var lst1 = uow.GetTable<EmployeePayrollDetails>().Where(e => e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsSuperannuationExpenseLine>().Any(l => l.PayrollCategoryId == payrollCategoryRef.PayrollCategoryId)).Select(e => e.EmployeeId).Distinct().ToList();
            var lst2 = uow.GetTable<EmployeePayrollDetails>().Where(e => e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsUserDefinedSuperannuationExpenseLine>().Any(l => l.PayrollCategoryId == payrollCategoryRef.PayrollCategoryId)).Select(e => e.EmployeeId).Distinct().ToList();

            return lst1.Union(lst2).ToList();
        }
        /// <summary>
        /// Union of employees holding a standard or user-defined after-tax superannuation deduction
        /// line for the category.
        /// </summary>
        public IEnumerable<int> GetEmployeesWithSuperDeductionAfterTaxDetailLine(IDataSession dataSession, IBasicPayrollCategoryRef payrollCategoryRef)
        {
            var uow = (IUnitOfWork)dataSession;

            var lst1 = uow.GetTable<EmployeePayrollDetails>().Where(e => e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsSuperannuationDeductionAfterTaxLine>().Any(l => l.PayrollCategoryId == payrollCategoryRef.PayrollCategoryId)).Select(e => e.EmployeeId).Distinct().ToList();
            var lst2 = uow.GetTable<EmployeePayrollDetails>().Where(e => e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsUserDefinedSuperannuationDeductionAfterTaxLine>().Any(l => l.PayrollCategoryId == payrollCategoryRef.PayrollCategoryId)).Select(e => e.EmployeeId).Distinct().ToList();

            return lst1.Union(lst2).ToList();
        }
        /// <summary>
        /// Union of employees holding a standard or user-defined before-tax superannuation
        /// deduction line for the category.
        /// </summary>
        public IEnumerable<int> GetEmployeesWithSuperDeductionBeforeTaxDetailLine(IDataSession dataSession, IBasicPayrollCategoryRef payrollCategoryRef)
        {
            var uow = (IUnitOfWork)dataSession;

            var lst1 = uow.GetTable<EmployeePayrollDetails>().Where(e => e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsSuperannuationDeductionBeforeTaxLine>().Any(l => l.PayrollCategoryId == payrollCategoryRef.PayrollCategoryId)).Select(e => e.EmployeeId).Distinct().ToList();
            var lst2 = uow.GetTable<EmployeePayrollDetails>().Where(e => e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsUserDefinedSuperannuationDeductionBeforeTaxLine>().Any(l => l.PayrollCategoryId == payrollCategoryRef.PayrollCategoryId)).Select(e => e.EmployeeId).Distinct().ToList();

            return lst1.Union(lst2).ToList();
        }
        /// <summary>
        /// Works on lines held in memory, such as unsaved edits. Only the wages categories are read
        /// from the session. Empty elines gives false.
        /// </summary>
        public bool ContainsSalaryWagesSystemCategoryLine(IDataSession dataSession, IList<IEmployeePayrollDetailsLineBase> elines)
        {
            // This projection is lazy. It is evaluated when Intersect runs below.
            var epdEmployeeTableIds = elines.OfType<EmployeePayrollDetailsLine>().Select(c => { return c.PayrollCategoryId; });
            // Picks system wages categories whose WageType is 0 and returns their RecordID values.
            var systemCategoryIds = ((IUnitOfWork)dataSession).GetTable<PayrollCategoryBase>().OfType<WagesPayrollCategory>()
                                         .Where(swpc => (swpc.WageType == 0) && (swpc.IsSystem))
                                         .Select(swpc => swpc.RecordID).ToList();

            // True as soon as one salary line's category id is also a system category id found
            // above.
            return epdEmployeeTableIds.Intersect(systemCategoryIds).Any();
        }

        /// <summary>
        /// Same in-memory test as the salary version, but it looks at hourly lines and accepts any
        /// system wages category whatever its WageType.
        /// </summary>
        public bool ContainsHourlyWagesSystemCategoryLine(IDataSession dataSession, IList<IEmployeePayrollDetailsLineBase> empPayrollDetailLines)
        {
            var epdEmployeeTableIds = empPayrollDetailLines.OfType<EmployeePayrollDetailsHourlyWagesLine>().Select(c => { return c.PayrollCategoryId; });
            // Projects the Id property of each category, not RecordID as the salary version does.
            var systemCategoryIds = ((IUnitOfWork)dataSession).GetTable<PayrollCategoryBase>().OfType<WagesPayrollCategory>()
                                         .Where(swpc => swpc.IsSystem)
                                         .Select(swpc => swpc.Id).ToList();

            return epdEmployeeTableIds.Intersect(systemCategoryIds).Any();
        }

        /// <summary>
        /// PayBasis is stored as an int, so the enum is cast for the comparison. Ids are not
        /// de-duplicated here, unlike the GetEmployeesWith methods.
        /// </summary>
        public IEnumerable<int> GetEmployeesOnHourlyBasisPayroll(IDataSession dataSession)
        {
            var uow = (IUnitOfWork)dataSession;
           
            var recordIDs = uow.GetTable<EmployeePayrollDetails>().Where(e => e.PayBasis == (int)PayrollPayBasis.Hourly).Select(e => e.EmployeeId)
                                                               .ToList();
            return recordIDs;
        }

        /// <summary>
        /// Mirror of the hourly query for salary pay basis. Results are not made distinct.
        /// </summary>
        public IEnumerable<int> GetEmployeesOnSalaryBasisPayroll(IDataSession dataSession)
        {
            var uow = (IUnitOfWork)dataSession;

            var recordIDs = uow.GetTable<EmployeePayrollDetails>().Where(e => e.PayBasis == (int)PayrollPayBasis.Salary)
                                                              .Select(e => e.EmployeeId).ToList();

            return recordIDs;
        }
        /// <summary>
        /// Returns whole records rather than ids. A record qualifies when it holds a standard or a
        /// user-defined deduction line for the category.
        /// </summary>
        public IEnumerable<ISAPIEmployeePayrollDetails> GetEmployeePayrollDetailsWithDeductionLine(IDataSession dataSession, int deductionPayrollCategoryId)
        {
            var uow = (IUnitOfWork)dataSession;
            
            var rows = uow.GetTable<EmployeePayrollDetails>().Where(e => e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsDeductionLine>().Any(l => l.PayrollCategoryId == deductionPayrollCategoryId) 
                                                                      || e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsUserDefinedDeductionLine>().Any(l => l.PayrollCategoryId == deductionPayrollCategoryId)).Select(r => r).ToList();

            return rows;
        }

        /// <summary>
        /// Whole records holding a standard or user-defined entitlement line for the category.
        /// </summary>
        public IEnumerable<ISAPIEmployeePayrollDetails> GetEmployeePayrollDetailsWithEntitlementLine(IDataSession dataSession, int entitlementPayrollCategoryId)
        {
            var uow = (IUnitOfWork)dataSession;
            
            var rows = uow.GetTable<EmployeePayrollDetails>().Where(e => e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsEntitlementLine>().Any(l => l.PayrollCategoryId == entitlementPayrollCategoryId) 
                                                                    || e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsUserDefinedEntitlementLine>().Any(l => l.PayrollCategoryId == entitlementPayrollCategoryId)).Select(r => r).ToList();

            return rows;
        }

        /// <summary>
        /// A record qualifies if any of the six superannuation line subtypes, standard or
        /// user-defined, uses the category.
        /// </summary>
        public IEnumerable<ISAPIEmployeePayrollDetails> GetEmployeePayrollDetailsWithSuperannuationLine(IDataSession dataSession, int superannuationPayrollCategoryId)
        {
            var uow = (IUnitOfWork)dataSession;
            
            var rows = uow.GetTable<EmployeePayrollDetails>().Where(e => e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsSuperannuationExpenseLine>().Any(l => l.PayrollCategoryId == superannuationPayrollCategoryId)
                                                                      || e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsUserDefinedSuperannuationExpenseLine>().Any(l => l.PayrollCategoryId == superannuationPayrollCategoryId)
                                                                      || e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsSuperannuationDeductionBeforeTaxLine>().Any(l => l.PayrollCategoryId == superannuationPayrollCategoryId)
                                                                      || e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsUserDefinedSuperannuationDeductionBeforeTaxLine>().Any(l => l.PayrollCategoryId == superannuationPayrollCategoryId)
                                                                      || e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsSuperannuationDeductionAfterTaxLine>().Any(l => l.PayrollCategoryId == superannuationPayrollCategoryId)
                                                                      || e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsUserDefinedSuperannuationDeductionAfterTaxLine>().Any(l => l.PayrollCategoryId == superannuationPayrollCategoryId)).Select(r => r).ToList();

            return rows;
        }
        /// <summary>
        /// Looks at every financial line subtype for the job id. Lines whose JobId is null never
        /// match.
        /// </summary>
        public IEnumerable<ISAPIEmployeePayrollDetails> GetEmployeePayrollDetailsWithJobId(IDataSession dataSession, int jobId)
        {
            var uow = (IUnitOfWork)dataSession;

            // No ToList here, so the query stays deferred and runs each time the result is
            // enumerated, against whatever the session holds then.
            return uow.GetTable<EmployeePayrollDetails>().Where(e => e.EmployeePayrollDetailsLine.OfType<EmployeePayrollDetailsFinancialLine>().Any(l => l.JobId.HasValue && l.JobId.Value == jobId)).Select(r => r);
        }

        /// <summary>
        /// The three superannuation GetNew methods and the three user-defined forms after them
        /// forward to the matching factory method.
        /// </summary>
        public IEmployeePayrollDetailsSuperannuationDeductionAfterTaxLine GetNewSuperannuationDeductionAfterTaxLine()
        {
            return this.Factory.GetNewSuperannuationDeductionAfterTaxLine();
        }
        public IEmployeePayrollDetailsSuperannuationDeductionBeforeTaxLine GetNewSuperannuationDeductionBeforeTaxLine()
        {
            return this.Factory.GetNewSuperannuationDeductionBeforeTaxLine();
        }
        public IEmployeePayrollDetailsSuperannuationExpenseLine GetNewSuperannuationExpenseLine()
        {
            return this.Factory.GetNewSuperannuationExpenseLine();
        }

        public IEmployeePayrollDetailsUserDefinedSuperannuationDeductionAfterTaxLine GetNewUserDefinedSuperannuationDeductionAfterTaxLine()
        {
            return Factory.GetNewUserDefinedSuperannuationDeductionAfterTaxLine();
        }

        public IEmployeePayrollDetailsUserDefinedSuperannuationDeductionBeforeTaxLine GetNewUserDefinedSuperannuationDeductionBeforeTaxLine()
        {
            return Factory.GetNewUserDefinedSuperannuationDeductionBeforeTaxLine();
        }

        public IEmployeePayrollDetailsUserDefinedSuperannuationExpenseLine GetNewUserDefinedSuperannuationExpenseLine()
        {
            return Factory.GetNewUserDefinedSuperannuationExpenseLine();
        }

        /// <summary>
        /// Passes the category id and payroll year to the factory, which builds an accrual tied to
        /// both.
        /// </summary>
        public IEmployeePayrollDetailsEntitlementAccrual GetNewEntitlementAccrual(int entitlementPayrollCategoryId, int payrollYear)
        {
            return Factory.GetNewEntitlementAccrual(entitlementPayrollCategoryId, payrollYear);
        }


        /// <summary>
        /// Matches the records' RecordID values, not employee ids, against the array, and returns a
        /// materialised list.
        /// </summary>
        public IEnumerable<ISAPIEmployeePayrollDetails> GetItemsByIds(IDataSession dataSession, int[] ids)
        {
            var uow = (IUnitOfWork)dataSession;
            return uow.GetTable<EmployeePayrollDetails>().Where(e => ids.Contains(e.RecordID)).ToList();
        }

        public IEnumerable<IEmployeePayrollDetails> GetItemsByTaxTable(IDataSession ds, int taxTableId)
        {
            var uow = ((IUnitOfWork)ds);
            // Left as a deferred query typed as IEnumerable, so enumerating it twice queries
            // twice.
            IEnumerable<IEmployeePayrollDetails> recs = uow.GetTable<EmployeePayrollDetails>().Where(e => e.TaxTableId == taxTableId);

            return recs;
        }

        /// <summary>
        /// The Lump sum E transition behaviour has changed between payroll 8.0 and previous version 
        /// </summary>
        public bool ContainsNotTransitinedLumpSumE(IDataSession dataSession, IList<IEmployeePayrollDetailsLineBase> elines)
        {
            // Collects category ids from both salary lines and hourly lines held in memory. Concat
            // keeps duplicates, which does not affect the Intersect.
            var eplPayrollCategoryIds = elines.OfType<EmployeePayrollDetailsLine>().Select(c => { return c.PayrollCategoryId; })
                .Concat(elines.OfType<EmployeePayrollDetailsHourlyWagesLine>().Select(c => { return c.PayrollCategoryId; }));
            // Selects wages categories whose older income category is LumpSumE while the newer one
            // is still NotApplicable.
            var lumpSumEPayrollCategoryIds = ((IUnitOfWork)dataSession).GetTable<PayrollCategoryBase>().OfType<WagesPayrollCategory>()
                                                             .Where(swpc => swpc.StpCategory == (int)PayrollStpIncomeCategory.LumpSumE && swpc.Stp2Category == (int)PayrollStp2IncomeCategory.NotApplicable)
                                                             .Select(swpc => swpc.RecordID).ToList();

            // True when any salary or hourly line uses one of those categories. Empty elines gives
            // false.
            return eplPayrollCategoryIds.Intersect(lumpSumEPayrollCategoryIds).Any();
        }

        /// <summary>
        /// Builds one register per payroll category the employee has for payrollYear, each holding
        /// exactly twelve months numbered 0 to 11. Stored Adjustment values are kept as they are.
        /// Activity is always recalculated from payment events, not read from stored rows.
        /// </summary>
        public IEnumerable<EmployeePayrollCategoryRegisters> CalculatePayHistory(IDataSession dataSession, int employeeId, int payrollYear, DateTime payrollYearStart)
        {
            var uow = (IUnitOfWork)dataSession;
            var registers = new List<EmployeePayrollCategoryRegisters>();

            // Calculate Monthly YTD amounts by Payroll Category, using EmployeePaymentEventLine and EmplyoeePayrollCategoryRegister tables
            var monthlyAmountsByCategory = GetCalculatedMonthlyAmountsByCategory(uow, employeeId, payrollYear, payrollYearStart);

            // Get EmployeePayrollCategoryRegisters and related EmployeePayrollCategoryRegister data from database
            var joinQuery = uow.GetTable<EmployeePayrollCategoryRegisters>().Join(uow.GetTable<EmployeePayrollDetails>(), epcrs => epcrs.EmployeePayrollDetailsId, epd => epd.RecordID, (epcrs, epd) => new { epcrs, epd });
            // Keeps registers for this year and this employee, and drops categories whose Type is
            // WagesDonational. The result is still a deferred query.
            var filteredQuery = joinQuery.Join(uow.GetTable<PayrollCategoryBase>(), x => x.epcrs.PayrollCategoryId, pc => pc.RecordID, (x, pc) => new { x.epcrs, x.epd, pc })
                                            .Where(x => x.epcrs.Year == payrollYear && x.epd.EmployeeId == employeeId && x.pc.Type != (int)PayrollCategoryType.WagesDonational)
                                            .Select(x => x.epcrs);

            // Get Category RecordIds and use in query for EmployeePayrollCategoryRegister table
            var categoryRegisterIds = filteredQuery.Select(cr => cr.RecordID).ToList();
            // Loads the stored monthly rows for all selected registers at once, so the loop below
            // filters them in memory.
            var categoryRegisters = uow.GetTable<EmployeePayrollCategoryRegister>().Where(r => categoryRegisterIds.Contains(r.EmployeePayrollCategoryRegistersId)).ToList();
            // Runs filteredQuery a second time, now for the full register rows. The id list above
            // came from the first run.
            var registerList = filteredQuery.ToList();

            // Make it distinct so that it runs fast - CategoryId should be on index 
            var categoryIds = registerList.Select(cr => cr.PayrollCategoryId).Distinct().ToList();
            // Reads only RecordID and Type for the categories in use, so each register can carry
            // its category type.
            var queryCategoryNameTypeList = uow.GetTable<PayrollCategoryBase>().Where(pc => categoryIds.Contains(pc.RecordID)).Select(pc => new { pc.RecordID, pc.Type });
            // Keys are unique because categoryIds was made distinct and each RecordID identifies
            // one category.
            var payrollCategories = queryCategoryNameTypeList.Select(pc => new { pc.RecordID, pc.Type }).ToDictionary(r => r.RecordID, r => r.Type);

            // Build EmployeePayrollCategoryRegisters and EmployeePayrollCategoryRegister list
            foreach (EmployeePayrollCategoryRegisters cr in registerList)
            {
                int payrollCategoryType;
                // A register whose category was not found gets type 0 instead of failing the cast
                // below.
                if( payrollCategories.TryGetValue(cr.PayrollCategoryId, out payrollCategoryType) == false )
                {
                    payrollCategoryType = 0;
                }

                // A new object is built rather than the loaded one being returned, so the month
                // list can be replaced without touching the tracked row.
                var epcrRegister = new EmployeePayrollCategoryRegisters(cr.Year, cr.EmployeePayrollDetailsId, cr.PayrollCategoryId, (PayrollCategoryType)payrollCategoryType)
                {
                    RecordID = cr.RecordID,
                    WageType = cr.WageType
                };

                // Stored month rows for this register only. Months with no stored row are filled
                // in below.
                var monthlyValues = categoryRegisters.Where(r => r.EmployeePayrollCategoryRegistersId == cr.RecordID).ToList();
                var calcMonth = new List<EmployeePayrollCategoryRegister>();

                // Always emits twelve entries. Example: if only months 2 and 7 are stored, the
                // other ten get RecordID 0 and Adjustment 0.
                for (int monthIndex = 0; monthIndex < 12; monthIndex++)
                {
                    // Takes the first stored row for the month if there are several.
                    var monthValue = monthlyValues.FirstOrDefault(r => r.Month == monthIndex);
                    var reg = new EmployeePayrollCategoryRegister()
                    {
                        RecordID = monthValue?.RecordID ?? 0,
                        EmployeePayrollCategoryRegistersId = cr.RecordID,
                        Month = monthIndex,
                        Adjustment = monthValue?.Adjustment ?? 0.0M
                    };

                    // Matched by category id and month, not by register id. Months with no payment
                    // events get 0.
                    reg.Activity = monthlyAmountsByCategory.FirstOrDefault(s => s.PayrollCategoryId == cr.PayrollCategoryId && s.Month == monthIndex)?.TotalAmount ?? 0.0M;
                    calcMonth.Add(reg);
                }

                epcrRegister.EmployeePayrollCategoryRegister = calcMonth;
                registers.Add(epcrRegister);
            }

            return registers;
        }

        /// <summary>
        /// Returns one summed amount per register month row, category and employee for the payroll
        /// year. Only payment event lines whose category equals the register's category are
        /// counted, and lines with Type 4 are left out.
        /// </summary>
        private IEnumerable<ActivitySum> GetCalculatedMonthlyAmountsByCategory(IUnitOfWork uow, int employeeId, int payrollYear, DateTime payrollYearStart)
        {
            // Here is the mapping logic between epcr.Month and dates since the transition to the EFT year on the 31 Aug.
            // For example for a payroll year end 30 June 2014.
            var query = @"
                SELECT
                epcr.[RecordId], epel.[PayrollCategoryId], epcr.[Month],
                SUM(epel.Amount)  AS TotalAmount
                FROM EmployeePaymentEventLine epel
                JOIN BusinessEvent be
                ON epel.EmployeePaymentEventId = be.RecordId
                JOIN EmployeePayrollDetails epd
                ON be.CardId = epd.EmployeeId
                JOIN EmployeePayrollCategoryRegisters epcrs
                ON epd.RecordID = epcrs.EmployeePayrollDetailsId
                JOIN EmployeePayrollCategoryRegister epcr
                ON epcrs.RecordID = epcr.EmployeePayrollCategoryRegistersId
                WHERE
                    be.CardId                     = @EmployeeId
                    AND
			        (
                        (be.[DateOccurred] >= DATEADD(YEAR, -1,@payrollyearstart) AND be.[DateOccurred] < DATEADD(YEAR, -1,DATEADD(month,1,@payrollyearstart)) AND epcr.[Month] = 0 ) 
			            OR (be.[DateOccurred] >= DATEADD(YEAR, -1,DATEADD(month,1,@payrollyearstart)) AND be.[DateOccurred] < DATEADD(YEAR, -1, DATEADD(month,2,@payrollyearstart)) AND epcr.[Month] = 1 ) 
			            OR (be.[DateOccurred] >= DATEADD(YEAR, -1,DATEADD(month,2,@payrollyearstart)) AND be.[DateOccurred] < DATEADD(YEAR, -1,DATEADD(month,3,@payrollyearstart)) AND epcr.[Month] = 2 )
			            OR (be.[DateOccurred] >= DATEADD(YEAR, -1,DATEADD(month,3,@payrollyearstart)) AND be.[DateOccurred] < DATEADD(YEAR, -1,DATEADD(month,4,@payrollyearstart)) AND epcr.[Month] = 3 )
			            OR (be.[DateOccurred] >= DATEADD(YEAR, -1,DATEADD(month,4,@payrollyearstart)) AND be.[DateOccurred] < DATEADD(YEAR, -1,DATEADD(month,5,@payrollyearstart)) AND epcr.[Month] = 4 )
			            OR (be.[DateOccurred] >= DATEADD(YEAR, -1,DATEADD(month,5,@payrollyearstart)) AND be.[DateOccurred] < DATEADD(month,-6,@payrollyearstart) AND epcr.[Month] = 5 )
			            OR (be.[DateOccurred] >= DATEADD(month,-6,@payrollyearstart) AND be.[DateOccurred] < DATEADD(month,-5,@payrollyearstart) AND epcr.[Month] = 6 )
			            OR (be.[DateOccurred] >= DATEADD(month,-5,@payrollyearstart) AND be.[DateOccurred] < DATEADD(month,-4,@payrollyearstart) AND epcr.[Month] = 7 )	
			            OR (be.[DateOccurred] >= DATEADD(month,-4,@payrollyearstart) AND be.[DateOccurred] < DATEADD(month,-3,@payrollyearstart) AND epcr.[Month] = 8 )
			            OR (be.[DateOccurred] >= DATEADD(month,-3,@payrollyearstart) AND be.[DateOccurred] < DATEADD(month,-2,@payrollyearstart) AND epcr.[Month] = 9 )
			            OR (be.[DateOccurred] >= DATEADD(month,-2,@payrollyearstart) AND be.[DateOccurred] < DATEADD(month,-1,@payrollyearstart) AND epcr.[Month] = 10 )
			            OR (be.[DateOccurred] >= DATEADD(month,-1,@payrollyearstart) AND be.[DateOccurred] < @payrollyearstart AND epcr.[Month] = 11 )
                    )
                    AND epcrs.Year                 = @PayrollYear
                    AND epcrs.[PayrollCategoryId] = epel.[PayrollCategoryId]
                    AND epel.Type                <> 4
                GROUP BY epcr.[RecordId], be.[CardId], epel.[PayrollCategoryId], epcr.[Month];";

            // Dapper maps each result row to an ActivitySum by column name. The anonymous object
            // supplies the parameters, and the list is materialised before it is returned.
            return uow.Connection.Query<ActivitySum>(query, new { employeeId, payrollYear, payrollYearStart }).ToList();
        }
    }
}
