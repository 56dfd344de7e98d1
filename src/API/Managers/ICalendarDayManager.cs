/*
 * Calendar day manager contract that adds queries by month, by date, by date range and by weekday
 * over ISAPICalendarDay items; with no access modifier the interface is internal.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    interface ICalendarDayManager:IBusinessObjectManager<ISAPICalendarDay>
    {
        new IEnumerable<ISAPICalendarDay> GetCalendarDaysByMonth(DateTime date);

        ISAPICalendarDay GetCalendarDayByDate(DateTime calendarDate);

        /// <summary>
        /// Returns a dictionary keyed by DateTime with a bool value, covering the span between
        /// fromDate and toDate.
        /// </summary>
        IDictionary<DateTime, bool> GetWorkingDatesByDateRange(DateTime fromDate, DateTime toDate);

        /// <summary>
        /// The result is nullable, so callers must handle the case where no date comes back.
        /// </summary>
        DateTime? GetEarliestWorkingDate(DateTime fromDate);

        /// <summary>
        /// Unlike the other members, this query takes the unit of work explicitly.
        /// </summary>
        new IEnumerable<ISAPICalendarDay> GetItemsByDayOfWeek(IUnitOfWork uow, DayOfWeek dayOfWeek);

    }
}
