/*
 * Passes calendar-event queries by month and by date, with the date unchanged, to the
 * ICalendarEventManager that the base Repository returns for the given unit of work. The cast
 * throws InvalidCastException if that manager does not implement the interface.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    internal class CalendarEventRepository : 
        Repository<ISAPICalendarEvent>, ICalendarEventRepository
    {
        /// <summary>
        /// Keeps no state beyond what the base constructor holds.
        /// </summary>
        public CalendarEventRepository(IProductProfile profile)   : base(profile)
        { }

        public IEnumerable<ISAPICalendarEvent> GetCalendarEventsByMonth(IUnitOfWork uow, DateTime eventDate)
        {
            return ((ICalendarEventManager)GetManager(uow)).GetCalendarEventsByMonth(eventDate);
        }

        public IEnumerable<ISAPICalendarEvent> GetCalendarEventsByDate(IUnitOfWork uow, DateTime eventDate)
        {
            return ((ICalendarEventManager)GetManager(uow)).GetCalendarEventsByDate(eventDate);
        }
    }
}
