/*
 * Marks whether one employee's timesheet from DateStart is selected for a pay run.
 */
using System;

namespace VALNEVIK.Huxley.API
{
    public interface IIntPayRunTimesheetSelection
    {
        int EmployeeId { get; set; }
        DateTime DateStart { get; set; }
        bool Selected { get; set; }
        int PayRunId { get; set; }
    }
}
