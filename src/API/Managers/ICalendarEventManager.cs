/*
 * Calendar event manager contract that adds queries by month and by date over ISAPICalendarEvent
 * items; both queries take a single DateTime.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
   public interface ICalendarEventManager : IBusinessObjectManager<ISAPICalendarEvent>
    {
        new IEnumerable<ISAPICalendarEvent> GetCalendarEventsByMonth(DateTime eventDate);
        new IEnumerable<ISAPICalendarEvent> GetCalendarEventsByDate(DateTime eventDate);
    }
}
