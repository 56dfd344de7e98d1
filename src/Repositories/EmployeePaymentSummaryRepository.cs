/*
 * Reads and derives employee payment summary data for a payment summary session. Entity queries
 * run through the caller's unit of work: summaries are loaded with their reportable field
 * definitions attached in memory, and employees with payroll activity in the current year are
 * filtered against ids already handled. Two reporting totals come from raw SQL run with Dapper on
 * the unit of work's connection, sharing the same type arrays as parameters. Negative amounts in
 * those results are clamped to zero.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using Dapper;
using VALNEVIK.Huxley.BusinessLayer.Payroll;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

#endregion

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// <b>Repository</b> for the <c>PaySuper.EmployeePaymentSummary</c> table.
    /// </summary>
    public class EmployeePaymentSummaryRepository : Repository<ISAPIEmployeePaymentSummary>, IEmployeePaymentSummaryRepository
    {
        #region Constructors
        /// <summary>
        /// This method is exposed only internally. External applications will create a 
        /// <b>ComponentFactory</b> object, set certain preferences in the object and then 
        /// call the <see cref="ComponentFactory.GetRepositoryInstance"/> method. 
        /// </summary>
        /// <param name="profile">Contains product data to be used by this repository,
        /// such as creator ID, is update allowed, etc.</param>
        internal EmployeePaymentSummaryRepository(IProductProfile profile)
            : base(profile)
        {
        }

        #endregion
        /// <summary>
        /// Resolved from the base repository's GetFactory on every access; the as cast gives null
        /// instead of throwing when the factory is of another type.
        /// </summary>
        private IEmployeePaymentSummaryFactory Factory { get { return GetFactory() as IEmployeePaymentSummaryFactory; } }

        #region Implementation of IEmployeePaymentSummaryRepository
        public IEtpDetails GetNewEtpInformation()
        {
           return Factory.GetNewEtpInformation();
        }

        public IEnumerable<IEmployeePaymentSummary> GetEmployeePaymentSummaries(IUnitOfWork uow, int paymentSummarySessionId, int? employeePayrollDetailsId)
        {
            // The query stays lazy until ToList below, and both branches exclude rows whose
            // payroll details have employment basis 2.
            IQueryable<EmployeePaymentSummary> table = uow.GetTable<EmployeePaymentSummary>();
            // With an id, only that employee's summary in the session is kept; with null, every
            // summary in the session qualifies.
            table = employeePayrollDetailsId.HasValue ?
                    table.Where(e => e.PaymentSummarySessionId == paymentSummarySessionId && e.EmployeePayrollDetails.RecordID.Equals(employeePayrollDetailsId) && e.EmployeePayrollDetails.EmploymentBasis != 2) :
                    table.Where(e => e.PaymentSummarySessionId == paymentSummarySessionId && e.EmployeePayrollDetails.EmploymentBasis != 2);

            // Every reportable field definition is loaded once and keyed by Id, so each line below
            // is resolved by a dictionary lookup rather than a query per line; a duplicate Id
            // makes ToDictionary throw.
            var reportablePaymentSummaryFields = uow.GetTable<ReportablePaymentSummaryField>().ToList().ToDictionary(f => f.Id, f => f);

            var employeePaymentSummaries = table.ToList();
            employeePaymentSummaries.ForEach(e =>
            {
                // Each line is cast to the concrete ReportableEmployeePaymentSummaryField to
                // attach its definition; a field id missing from the dictionary throws
                // KeyNotFoundException.
                e.Lines.ToList().ForEach(l => ((ReportableEmployeePaymentSummaryField)l).ReportablePaymentSummaryField = reportablePaymentSummaryFields[l.ReportablePaymentSummaryFieldId]);
            });
            return employeePaymentSummaries;
        }

        /// <summary>
        /// Unlike GetEmployeePaymentSummaries, this returns summaries from every session, with no
        /// employment basis filter and no field definitions attached.
        /// </summary>
        public IEnumerable<ISAPIEmployeePaymentSummary> GetEmployeePaymentSummariesByPayrollDetails(
            IUnitOfWork uow,
            int employeePayrollDetailsId)
        {
            var table = uow.GetTable<EmployeePaymentSummary>();
            return table
                .Where(e => e.EmployeePayrollDetailsId == employeePayrollDetailsId)
                .ToList();
        }

        /// <summary>
        /// A new array is built on each read, so callers cannot alter the shared values; Dapper
        /// expands an array parameter into a list of values in the SQL.
        /// </summary>
        private static int[] SuperPayrollCategortyTypes
        {
            get
            {
                return new[] { 8, 9, 10 };
            }
        }

        private static int[] SuperannuationPaymentSummaryFieldTypes
        {
            get
            {
                return new[] { 3 };
            }
        }

        public IEnumerable<IReportableEmployerPaymentSummary> CalculateReportableEmployerSuper(
            IUnitOfWork uow,
            int paymentSummarySessionId)
        {
            var connection = uow.Connection;
            // The anonymous object's property names must match the parameter names in the SQL text
            // taken from SqlQueries.
            var sql = SqlQueries.Init(connection).PrintPayrollSummaries_CalculateReportableEmployerSuper;
            var results = SqlMapper.Query<ReportableEmployerPaymentSummary>(
                connection,
                sql,
                new
                {
                    PaySummarySessionId = paymentSummarySessionId,
                    payrollCategoryTypes = SuperPayrollCategortyTypes,
                    paymentSummaryTypes = SuperannuationPaymentSummaryFieldTypes
                })
                .ToList();
            // when an amount is negative set it to zero
            var negativeValueRecords = results.Where(summary => summary.GeneratedAmount < 0 || summary.Amount < 0);
            // Only rows with a negative amount are touched, and nulls stay null because a lifted
            // comparison with null is false; for example Amount -12.50 with GeneratedAmount 40
            // becomes Amount 0 and GeneratedAmount 40. The changes show in the returned list.
            foreach (var change in negativeValueRecords)
            {
                if (change.Amount != null)
                    change.Amount = Math.Max(change.Amount.Value, 0);
                if (change.GeneratedAmount != null)
                    change.GeneratedAmount = Math.Max(change.GeneratedAmount.Value, 0);
            }
            return results;
        }

        public IEnumerable<IReportableEmployerPaymentSummary> CalculateGeneratedAmount(
            IUnitOfWork uow,
            int paymentSummarySessionId)
        {
            var connection = uow.Connection;
            var sql = SqlQueries.Init(connection).PrintPayrollSummaries_CalculateGeneratedAmount;
            // The value 2 goes to the SQL as PaymentSummaryFieldType, next to the four description
            // patterns containing % characters.
            var totalTaxWithheldFieldType = 2;
            var results = SqlMapper.Query<ReportableEmployerPaymentSummary>(
                connection,
                sql,
                new
                {
                    PaySummarySessionId = paymentSummarySessionId,
                    payrollCategoryTypes = SuperPayrollCategortyTypes,
                    paymentSummaryTypes = SuperannuationPaymentSummaryFieldTypes,
                    PaymentSummaryFieldType = totalTaxWithheldFieldType,
                    taxWithheldDescription = "Total Tax Withheld%",
                    deductionDescription = "Deduction%",
                    etpTaxWithheldDescription = "ETP - Tax Withheld%",
                    givingDescription = "%Giving%"
                })
                .ToList();
            // when an amount is negative set it to zero
            var negativeValueRecords = results.Where(summary => summary.GeneratedAmount < 0 || summary.Amount < 0);
            // Same clamping as CalculateReportableEmployerSuper: a negative Amount or
            // GeneratedAmount becomes 0, while positive and null values are kept.
            foreach (var change in negativeValueRecords)
            {
                if (change.Amount != null)
                    change.Amount = Math.Max(change.Amount.Value, 0);
                if (change.GeneratedAmount != null)
                    change.GeneratedAmount = Math.Max(change.GeneratedAmount.Value, 0);
            }

            return results;
        }

        public IEnumerable<int> GetEmployeePaymentSummariesForNewEmployee(
            IUnitOfWork uow,
            int paymentSummarySessionId,
            int[] existingEmployeePayrollDetailIds)
        {
            // The current payroll year comes from the first PayrollSettings row; First throws
            // InvalidOperationException when that table is empty.
            var payrollYear = uow.GetTable<PayrollSettings>().First().CurrentYear;
            // Selects employees not on employment basis 2 whose category register for that year
            // holds at least one entry with nonzero Activity or Adjustment.
            var employeePayrollDetailIds = uow
                .GetTable<EmployeePayrollDetails>()
                .Where(e => e.EmploymentBasis != 2 &&
                     e.EmployeePayrollCategoryRegisters.Any(r =>
                        r.Year == payrollYear &&
                        r.EmployeePayrollCategoryRegister.Any(epcr =>
                            epcr.Activity != 0 || epcr.Adjustment != 0)))
                .Select(e => e.RecordID)
                .ToList();

            // Except removes ids already present and also drops duplicates; for example found ids
            // 5, 7, 7, 9 with existing 7 give 5 and 9.
            return employeePayrollDetailIds.Except(existingEmployeePayrollDetailIds).ToList();
        }

        public bool AreEmployeePaymentSummariesForSession(IUnitOfWork uow, int paymentSummarySessionId)
        {
            // Any asks only whether a matching summary exists, without loading rows.
            return uow.GetTable<EmployeePaymentSummary>().Any(eps => eps.PaymentSummarySessionId == paymentSummarySessionId);
        }
        #endregion
    }
}
