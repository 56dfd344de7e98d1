/*
 * Creates new pay-run helper objects through the product's pay-run factory and queries employee
 * pay events and pay runs. Each query casts the given IDataSession to IUnitOfWork, so the session
 * must be a unit of work or the cast throws. The queries are returned unrun.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class PayRunRepository : Repository<ISAPIPayRun>, IPayRunRepository
    {
        internal PayRunRepository(IProductProfile profile) : base(profile)
        {
        }

        /// <summary>
        /// The factory is fetched on each access; "as" gives null for a wrong type, and the calls
        /// below would then throw NullReferenceException.
        /// </summary>
        private IPayRunFactory Factory
        {
            get
            {
                return GetFactory() as IPayRunFactory;
            }
        }

        public IProcessPayrollEmployeeFilter GetNewProcessPayrollEmployeeFilter()
        {
            return Factory.GetNewProcessPayrollEmployeeFilter();
        }

        public IPayRunCustomListValue GetNewPayRunCustomListValue()
        {
            return Factory.GetNewPayRunCustomListValue();
        }
        public IPayRunEmployeeClassification GetNewPayRunEmployeeClassification()
        {
            return Factory.GetNewPayRunEmployeeClassification();
        }
        /// <summary>
        /// The employee, start date and selection flag are passed to the factory unchanged.
        /// </summary>
        public IPayRunTimesheetSelection GetNewTimesheetSelectionLine(int employeeId, DateTime startDate, bool selected)
        {
            return Factory.GetNewPayRunTimesheetSelectionLine(employeeId, startDate, selected);
        }

        public IEnumerable<IEmployeePayEvent> GetUnsentPayEvents(IDataSession ds)
        {
            // A pay event with no ProcessDate counts as unsent.
            return from e in ((IUnitOfWork)ds).GetTable<EmployeePayEvent>()
                where e.ProcessDate == null
                select e;
        }

        public IEnumerable<IEmployeePayEvent> GetEmployeePayEventsByPaymentEventId(IDataSession ds, int employeePaymentEventId)
        {
            return from e in ((IUnitOfWork)ds).GetTable<EmployeePayEvent>()
                where e.EmployeePaymentEventId == employeePaymentEventId
                select e;
        }

        /// <summary>
        /// Only EmployeeId is filtered on, so pay runs of every status are returned.
        /// </summary>
        public IEnumerable<IPayRun> GetPayRunsByEmployee(IDataSession ds, int employeeId)
        {
            return from p in ((IUnitOfWork)ds).GetTable<PayRun>()
                where p.EmployeeId == employeeId
                select p;
        }
    }
}
