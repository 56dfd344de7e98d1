/*
 * Declares data access for timesheet entries: usage checks against employees, payroll categories
 * and customers, plus lookups by job and by an employee's date range.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Services.TimeBilling;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	public interface ITimesheetEntryRepository : IRepository<ISAPITimesheetEntry>
	{
		/// <summary>
		/// Only this check takes an IDataSession; the other three take a unit of work.
		/// </summary>
		bool HasReferenceToEmployee(IDataSession ds, int cardId);
		bool HasReferenceToPayrollCategoryForEmployee(IUnitOfWork uow, int cardId, int hourlyWagesPayrollCategoryId);
		bool HasReferenceToHourlyWagesPayrollCategory(IUnitOfWork uow, int hourlyWagesPayrollCategoryId);
		bool HasReferenceToCustomer(IUnitOfWork ds, int customerId);

		IEnumerable<ISAPITimesheetEntry> GetTimesheetEntriesWithReferenceToJob(IUnitOfWork uow, int jobId);

		/// <summary>
		/// Returns the ITimesheetEntry type, whereas the job lookup returns storage entities.
		/// </summary>
		IEnumerable<ITimesheetEntry> GetItemsByDateRange(IUnitOfWork uow, int employeeId, DateTime from, DateTime to);

	}
}
