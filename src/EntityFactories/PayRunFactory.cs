/*
 * Builds pay runs and the parts a payroll run is set up with: employee filters, custom list
 * values, employee classifications and timesheet selection lines. The static constructor registers
 * four interface-to-class pairs with AggregateFactoryBase. New pay runs and filters come back with
 * starting values already set, while list values and classifications are returned blank.
 */
using System;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Enums.Payroll;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class PayRunFactory : AggregateFactory<ISAPIPayRun, PayRun>, IPayRunFactory
    {
        public PayRunFactory(IProductProfile profile) : base(profile)
        {
        }
        
        /// <summary>
        /// Runs once, on first use of this class, before any of these registrations can be relied
        /// on.
        /// </summary>
        static PayRunFactory()
        {
            AggregateFactoryBase.RegisterType(typeof(IPayRun), typeof(PayRun));
AggregateFactoryBase.RegisterType(typeof(IProcessPayrollEmployeeFilter), typeof(ProcessPayrollEmployeeFilter));
AggregateFactoryBase.RegisterType(typeof(IPayRunCustomListValue), typeof(PayRunCustomListValue));
AggregateFactoryBase.RegisterType(typeof(IPayRunEmployeeClassification), typeof(PayRunEmployeeClassification));
        }
        
        public override ISAPIPayRun GetNewItem()
        {
            ISAPIPayRun payrun = new PayRun() as ISAPIPayRun;
            // A new pay run is built directly rather than through the base and starts with a
            // standard pay period of 1.
            payrun.StandardPayPeriod = 1m;return payrun;
        }
        
        public override ISAPIPayRun DuplicateItem(ISAPIPayRun original)
        {
            throw new NotImplementedException("static PayRun.DuplicateItem not implemented");
        }
        
        public IProcessPayrollEmployeeFilter GetNewProcessPayrollEmployeeFilter()
        {
            IProcessPayrollEmployeeFilter filter = new ProcessPayrollEmployeeFilter() as IProcessPayrollEmployeeFilter;
            // The starting filter uses the All basis and the AllStatus status; callers narrow it
            // afterwards.
            filter.Basis = ProcessPayrollEmploymentType.All;
            filter.Status = ProcessPayrollEmploymentStatus.AllStatus;return filter;
        }
        
        public IPayRunCustomListValue GetNewPayRunCustomListValue()
        {
            return new PayRunCustomListValue() as IPayRunCustomListValue;
        }
        
        public IPayRunEmployeeClassification GetNewPayRunEmployeeClassification() 	
        {
            return new PayRunEmployeeClassification() as IPayRunEmployeeClassification;
        }

        /// <summary>
        /// Builds one timesheet selection from its three arguments, storing the employee id, start
        /// date and selected flag as passed, with no range check.
        /// </summary>
        public IPayRunTimesheetSelection GetNewPayRunTimesheetSelectionLine (int employeeId, DateTime startDate, bool selected)
        {
            IPayRunTimesheetSelection richSelection = new PayRunTimesheetSelection();
            richSelection.EmployeeId = employeeId;
            richSelection.DateStart = startDate;
            richSelection.Selected = selected;
            return richSelection;
        }
    }
}
