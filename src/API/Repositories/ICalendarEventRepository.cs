/*
 * Extends the generic repository for calendar events with two date-based reads, each run inside a
 * caller-supplied unit of work.
 */
using System;
using System.Collections.Generic;

using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface ICalendarEventRepository : IRepository<ISAPICalendarEvent>
    {
        IEnumerable<ISAPICalendarEvent> GetCalendarEventsByMonth (IUnitOfWork uow, DateTime eventDate);
        IEnumerable<ISAPICalendarEvent> GetCalendarEventsByDate (IUnitOfWork uow, DateTime eventDate);
    }
}
