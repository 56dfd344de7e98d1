/*
 * A pay run, exposing its timesheet selections as a get-only list.
 */
using System.Collections.Generic;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IPayRun
    {
        IList<IPayRunTimesheetSelection> Lines { get; }
    }
}
