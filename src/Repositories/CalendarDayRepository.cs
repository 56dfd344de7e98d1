/*
 * Serves calendar-day lookups by casting the manager that the base Repository returns for a unit
 * of work to ICalendarDayManager and passing each query to it with its arguments unchanged. Every
 * method relies on GetManager(uow) returning an object that implements ICalendarDayManager. If it
 * does not, the cast throws InvalidCastException.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Collections.Generic;
using System;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    internal class CalendarDayRepository : 
        Repository<ISAPICalendarDay>, ICalendarDayRepository
    {
        /// <summary>
        /// The profile goes only to the base Repository; this class keeps no state of its own.
        /// </summary>
        public CalendarDayRepository(IProductProfile profile)   : base(profile)
        {
        }

        public IEnumerable<ISAPICalendarDay> GetCalendarDaysByMonth(IUnitOfWork uow, DateTime calendarDate)
        {
            return ((ICalendarDayManager)GetManager(uow)).GetCalendarDaysByMonth(calendarDate);
        }

        /// <summary>
        /// Get CalendarDay by calendarDate
        /// </summary>
        /// <param name="uow">Unit of work.</param>
        /// <param name="calendarDate">Calendar date.</param>
        /// <returns>CalendarDay matching the calendarDate.</returns>
        public ISAPICalendarDay GetCalendarDayByDate(IUnitOfWork uow, DateTime calendarDate)
        {
            return ((ICalendarDayManager)GetManager(uow)).GetCalendarDayByDate(calendarDate);
        }

        public IDictionary<DateTime, bool> GetWorkingDatesByDateRange(IUnitOfWork uow, DateTime fromDate, DateTime toDate)
        {
            return ((ICalendarDayManager)GetManager(uow)).GetWorkingDatesByDateRange(fromDate, toDate);
        }

        /// <summary>
        /// The result is nullable, so callers must handle a null date.
        /// </summary>
        public DateTime? GetEarliestWorkingDate(IUnitOfWork uow, DateTime fromDate)
        {
            return ((ICalendarDayManager)GetManager(uow)).GetEarliestWorkingDate(fromDate);
        }

        public IEnumerable<ISAPICalendarDay> GetItemsByDayOfWeek(IUnitOfWork uow, DayOfWeek dayOfWeek)
        {
            // Unlike the other methods, this one also passes the unit of work on to the manager.
            return ((ICalendarDayManager)GetManager(uow)).GetItemsByDayOfWeek(uow, dayOfWeek);
        }
    }
}
