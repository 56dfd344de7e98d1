/*
 * Answers questions about timesheet entries through the caller's unit of work. It checks whether
 * an employee, a customer or an hourly wages payroll category is referenced, and returns the
 * entries for a job or for an employee's date range. Each method runs one query, and the methods
 * that return entries load them into a list first.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

#endregion

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// <b>Repository</b> for the <c>PaySuper.TimesheetEntry</c> table.
    /// </summary>
    public class TimesheetEntryRepository : Repository<ISAPITimesheetEntry>, ITimesheetEntryRepository
    {
        #region Constructors
        /// <summary>
        /// This method is exposed only internally. External applications will create a 
        /// <b>ComponentFactory</b> object, set certain preferences in the object and then 
        /// call the <see cref="ComponentFactory.GetRepositoryInstance"/> method. 
        /// </summary>
        /// <param name="productProfile">Contains product data to be used by this repository,
        /// such as creator ID, is update allowed, etc.</param>
        internal TimesheetEntryRepository(IProductProfile productProfile) : base(productProfile) { }
        #endregion

        #region Implementation of ITimesheetEntryRepository

        /// <summary>
        /// Casts the data session to IUnitOfWork, so a session of another type throws
        /// InvalidCastException; the result is true when at least one entry has this employee.
        /// </summary>
        public bool HasReferenceToEmployee(IDataSession ds, int cardId)
        {
            var uow = (IUnitOfWork)ds;
            return uow.GetTable<TimesheetEntry>().Count(e => e.EmployeeId == cardId) > 0;
        }

        /// <summary>
        /// True only when a single entry matches both the employee and the hourly wages payroll
        /// category.
        /// </summary>
        public bool HasReferenceToPayrollCategoryForEmployee(IUnitOfWork uow, int cardId, int hourlyWagesPayrollCategoryId)
        {
            return uow.GetTable<TimesheetEntry>().Count(e => e.EmployeeId == cardId &&
                e.HourlyWagesPayrollCategoryId == hourlyWagesPayrollCategoryId) > 0;
        }

        public bool HasReferenceToHourlyWagesPayrollCategory(IUnitOfWork uow, int hourlyWagesPayrollCategoryId)
        {
            // Checks across all employees; HasReferenceToPayrollCategoryForEmployee narrows the
            // same test to one.
            return uow.GetTable<TimesheetEntry>().Any(e => e.HourlyWagesPayrollCategoryId == hourlyWagesPayrollCategoryId);
        }

        public bool HasReferenceToCustomer(IUnitOfWork uow, int customerId)
        {
            return uow.GetTable<TimesheetEntry>().Any(e => e.CustomerId == customerId);
        }

        /// <summary>
        /// Entries whose JobId is null are excluded; unlike the HasReference methods, this returns
        /// the matching entries themselves.
        /// </summary>
        public IEnumerable<ISAPITimesheetEntry> GetTimesheetEntriesWithReferenceToJob(IUnitOfWork uow, int jobId)
        {
            return uow.GetTable<TimesheetEntry>()
                      .Where(e => e.JobId.HasValue && e.JobId == jobId)
                      .ToList();
        }

        /// <summary>
        /// Only this employee's entries are returned; the lower bound, StartOfDay of from, is
        /// inclusive, and the upper bound, StartOfNextDay of to, is exclusive.
        /// </summary>
        public IEnumerable<ITimesheetEntry> GetItemsByDateRange(IUnitOfWork uow, int employeeId, DateTime from, DateTime to)
        {
            return uow.GetTable<TimesheetEntry>()
                .Where(e => (e.EmployeeId == employeeId) && (e.Date >= from.StartOfDay() && e.Date < to.StartOfNextDay()))
                .ToList();
        }

        #endregion
    }
}
