namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	using System.Collections.Generic;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Criterias;
	using VALNEVIK.Huxley.API.Services.Objects;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
	using VALNEVIK.Huxley.Services.DeploymentDependencies.Constants.Clock;
	using VALNEVIK.NetFramework.Stock.PerformanceMeasurement.PerformanceAreas;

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
