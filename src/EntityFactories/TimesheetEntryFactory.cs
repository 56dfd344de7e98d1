/*
 * Supplies timesheet entry entities through AggregateFactory after registering the timesheet entry
 * interface once. Apart from the registration and forwarding the profile, the class overrides only
 * DuplicateItem.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class TimesheetEntryFactory : AggregateFactory<ISAPITimesheetEntry, TimesheetEntry>, ITimesheetEntryFactory
    {
        /// <summary>
        /// Runs once per process, before first use, and pairs the timesheet entry interface with
        /// its concrete class.
        /// </summary>
        static TimesheetEntryFactory()
        {
            RegisterType(typeof(ITimesheetEntry), typeof(TimesheetEntry));
        }

        public TimesheetEntryFactory(IProductProfile profile)
            : base(profile)
        {
        }

        public override ISAPITimesheetEntry DuplicateItem(ISAPITimesheetEntry original)
        {
            throw new System.NotImplementedException("static TimesheetEntry.DuplicateItem not implemented");
        }
    }
}
