namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	using System.Collections.Generic;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

	/// <summary>
	/// Pay run Timesheet selection repository
	/// </summary>
	public interface IPayRunTimesheetSelectionRepository : IRepository<ISAPIPayRunTimesheetSelection>
    {
		/// <summary>
		/// Gets the pay run timesheet selection lines.
		/// </summary>
	    IEnumerable<ISAPIPayRunTimesheetSelection> GetPayRunTimesheetSelection(IDataSession session, int payrunId);
	}
}
