/*
 * Whether one employee's timesheet, starting on DateStart, is selected for a pay run.
 */
using System;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IPayRunTimesheetSelection : IBusinessObject
    {
        int EmployeeId { get; set; }
        DateTime DateStart { get; set; }
        bool Selected { get; set; }
    }
}
