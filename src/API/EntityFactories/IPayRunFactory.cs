/*
 * Declares the pay run factory: the inherited aggregate creation plus builders for the pay run's
 * supporting parts, which are the employee filter, custom list value, employee classification and
 * timesheet selection.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using System;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
    
    public interface IPayRunFactory : IAggregateFactory<ISAPIPayRun>, IAggregateFactoryBase {
        IProcessPayrollEmployeeFilter GetNewProcessPayrollEmployeeFilter();
        IPayRunCustomListValue GetNewPayRunCustomListValue();
        IPayRunEmployeeClassification GetNewPayRunEmployeeClassification();
        /// <summary>
        /// Unlike the other builders here, a timesheet selection line is seeded at creation with
        /// its employee id, start date and selected flag.
        /// </summary>
        IPayRunTimesheetSelection GetNewPayRunTimesheetSelectionLine(int employeeId, DateTime startDate, bool selected);
    }
}
