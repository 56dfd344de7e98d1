using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Manager class for the CalendarDay business entity.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class implements a partial version of the
	/// <see cref="CalendarDay"/> business object.
	/// </para>
	/// <para>
	/// The constructor of this class must always accept a single argument of type
	/// <see cref="IUnitOfWork"/>.  The base class will set the appropriate instance
	/// of the unit of work (based on the two class generic constructor).  Inside of the
	/// constructors for this class you must always call the class base constructor
	/// passing in the unit of work, by using the base constructor call.  e.g.
	/// (": base(unitOfWork)", see the constructor below).
	/// </para>
	/// </remarks>
	internal class CalendarDayManager : BusinessObjectManager<ISAPICalendarDay, CalendarDay>, ICalendarDayManager
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CalendarDayManager"/> class.
		/// </summary>
		/// <param name="dc">  
		/// <para>
		/// The dc.
		/// </para>
		/// </param>
		public CalendarDayManager(IUnitOfWork dc) : base(dc) {}
		
		/// <summary>
		/// Gets the item by id.
		/// </summary>
		/// <param name="id">The unique identifier.</param>
		/// <returns></returns>
		public override ISAPICalendarDay GetItemById(int id)
		{
			// Returns null when no calendar day has this RecordID and throws if more than one
			// does.
			return Table.SingleOrDefault(x=>x.RecordID == id);    
		}

		/// <summary>
		/// Returns an enumerable of calendar days for a specified month.
		/// </summary>
		/// <param name="calendarDate">The date to return the calendar days for.</param>
		/// <returns>An enumerable of calendar days for a specified month.</returns>
		public IEnumerable<ISAPICalendarDay> GetCalendarDaysByMonth(DateTime calendarDate)
		{
			// Matches on year and month, so any day within the month works. For example 2021-03-17
			// returns every day of March 2021, with the earliest first.
			return Table.Where(cd => cd.CalendarDate.Year == calendarDate.Year && cd.CalendarDate.Month == calendarDate.Month)
						.OrderBy(cd => cd.CalendarDate);
		}

		/// <summary>
		/// Returns a calendar day for a specified date.
		/// </summary>
		/// <param name="calendarDate">The date to return the calendar days for.</param>
		/// <returns>The calendar day or null.</returns>
		public ISAPICalendarDay GetCalendarDayByDate(DateTime calendarDate)
		{
			// The half-open range from the start of the day up to the start of the next day
			// catches every time on that date. The method throws if the table holds two rows for
			// one date.
			return Table.SingleOrDefault(cd => cd.CalendarDate >= calendarDate.StartOfDay() && cd.CalendarDate < calendarDate.StartOfNextDay());
		}

		/// <summary>
		/// Calcs the working dates by date range.
		/// </summary>
		/// <param name="fromDate">date from.</param>
		/// <param name="toDate">date to.</param>
		/// <returns>A list of DateTimes that are working days</returns>
		/// <since>5.1.0.0</since>
		public IDictionary<DateTime, bool> GetWorkingDatesByDateRange(DateTime fromDate, DateTime toDate)
		{
			// Both ends are inclusive whole days, so a range from the 1st to the 3rd covers three
			// dates. The keys are cut to the start of the day, so two rows on the same date make
			// ToDictionary throw ArgumentException. A fromDate later than toDate gives an empty
			// dictionary.
			return Table.Where(cd => cd.CalendarDate >= fromDate.StartOfDay() && cd.CalendarDate < toDate.StartOfNextDay()).ToDictionary(key => key.CalendarDate.StartOfDay(), val => val.IsWorkingDay);
		}

		/// <summary>
		/// Gets the latest working date on or before the given date.
		/// </summary>
		/// <param name="fromDate">The date.</param>
		/// <returns>a date time object or nullable if the object was null</returns>
		public DateTime? GetEarliestWorkingDate(DateTime fromDate)
		{
			// Returns the latest working date on or before fromDate, despite the method's name.
			// The cast to nullable makes Max return null when there is no such day, instead of
			// throwing.
			return Table.Where(cd => cd.CalendarDate < fromDate.StartOfNextDay() && cd.IsWorkingDay).Select(cd => (DateTime?)cd.CalendarDate).Max();
		}

		/// <summary>
		/// yields the quertable objects by day of the week.
		/// </summary>
		/// <param name="uow">The unit of work.</param>
		/// <param name="dayOfWeek">Monday, Tuesday, Wednesday, Thursday, Friday, Saturday, Sunday</param>
		/// <returns>the calendar date with the week index given.</returns>
		/// <since>5.3.0.0</since>
		public IEnumerable<ISAPICalendarDay> GetItemsByDayOfWeek(IUnitOfWork uow, DayOfWeek dayOfWeek)
		{
			// Uses the uow that is passed in, not the manager's own, and loads the whole table
			// into memory with ToList before filtering. The DayOfWeek filter therefore runs on the
			// client.
			return ((IDataContext)uow).GetTable<CalendarDay>(false).ToList().Where(item=> item.CalendarDate.DayOfWeek == dayOfWeek).OfType<ISAPICalendarDay>();
		}
	}
}
