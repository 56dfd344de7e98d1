using System;
using System.Collections.Generic;

using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Repository of calendar day records; every query takes the unit of work it reads through, so
    /// results belong to that session.
    /// </summary>
    public interface ICalendarDayRepository : IRepository<ISAPICalendarDay>
    {
        /// <summary>
        /// Any date inside the month selects the whole month, so the day part of the argument does
        /// not narrow the result.
        /// </summary>
        IEnumerable<ISAPICalendarDay> GetCalendarDaysByMonth(IUnitOfWork uow, DateTime date);

        ISAPICalendarDay GetCalendarDayByDate(IUnitOfWork uow, DateTime calendarDate);

        /// <summary>
        /// Gets a per-day indicator of business days by converting
        /// each calendar day into a boolean. If all holidays on a weekends
        /// are declared correctly then only exceptions apply.
        /// 
        /// Please note that this bit matrix is eagerly loaded and should not 
        /// be used on heavy load operations.
        /// </summary>
        /// <param name="fromDate">the start date of the range</param>
        /// <param name="toDate">the end date of the range</param>
        /// <param name="uow">a unit of work instance</param>
        IDictionary<DateTime, bool> GetWorkingDatesByDateRange(IUnitOfWork uow, DateTime fromDate, DateTime toDate);

        /// <summary>
        /// Walks the calendar until a working date is found.
        /// </summary>
        /// <param name="uow">a unit of work instance</param>
        /// <param name="fromDate">the date to start walking from</param>
        /// <returns>the closest working date to the from date</returns>
        DateTime? GetEarliestWorkingDate(IUnitOfWork uow, DateTime fromDate);

        /// <summary>
        /// Finds all calendar entries that match to the given DayOfWeek enum.
        /// This method is used to filter out all holidays that are put on weekends.
        /// </summary>
        /// <param name="dayOfWeek">a day of the week</param>
        /// <returns>a list of all calendar days that match to the given day of the week</returns>
        IEnumerable<ISAPICalendarDay> GetItemsByDayOfWeek(IUnitOfWork uow, DayOfWeek dayOfWeek);
    }
}
