namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	using System;
	using System.Collections.Generic;

	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities.PayrollAU;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.Entities;
	using VALNEVIK.Huxley.Services.API.Entities;
	using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

	/// <summary>
	///     Repository for PayRun
	/// </summary>
	public interface IPayRunRepository : IRepository<ISAPIPayRun>
	{
		#region New...

		/// <summary>
		/// Gets a new IProcessPayrollEmployeeFilter
		/// </summary>
		/// <returns> a new IProcessPayrollEmployeeFilter </returns>
		IProcessPayrollEmployeeFilter GetNewProcessPayrollEmployeeFilter();

		/// <summary>
		/// Gets a new IPayRunCustomListValue
		/// </summary>
		/// <returns> a new IPayRunCustomListValue </returns>
		IPayRunCustomListValue GetNewPayRunCustomListValue();

		/// <summary>
		/// Gets the new PayRun employee classification.
		/// </summary>
		/// <returns>A new PayRun employee classification.</returns>
	    IPayRunEmployeeClassification GetNewPayRunEmployeeClassification();

		/// <summary>
		/// Gets new timesheet selection line.
		/// </summary>
		/// <param name="employeeId">The employee id.</param>
		/// <param name="startDate">The start date.</param>
		/// <param name="selected">if set to <c>true</c> [selected].</param>
		/// <returns>A new pay run timesheet selection line.</returns>
	    IPayRunTimesheetSelection GetNewTimesheetSelectionLine(int employeeId, DateTime startDate, bool selected);

		#endregion

	    /// <summary>
	    /// Gets the pay runs by employee.
	    /// </summary>
	    /// <param name="ds">The data session.</param>
	    /// <param name="employeeId">The employee id.</param>
	    IEnumerable<IPayRun> GetPayRunsByEmployee(IDataSession ds, int employeeId);

		/// <summary>
		/// Get unsent pay events
		/// </summary>
		/// <param name="ds">The UOW.</param>
		/// <returns>List of unsent employee pays events</returns>
	    IEnumerable<IEmployeePayEvent> GetUnsentPayEvents(IDataSession ds);

		/// <summary>
		/// Get Employee Pay Events by Employee Payment Event (aka pay slip) Id
		/// </summary>
		/// <param name="ds">The UOW.</param>
		/// <param name="employeePaymentEventId">The Employee Payment Event Id.</param>
		/// <returns>List of employee pay events</returns>
	    IEnumerable<IEmployeePayEvent> GetEmployeePayEventsByPaymentEventId(IDataSession ds, int employeePaymentEventId);
	}
}
