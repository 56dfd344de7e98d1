using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Manager class for the CalendarEvent business entity.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class implements a partial version of the
	/// <see cref="CalendarEvent"/> business object.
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
	public class CalendarEventManager : BusinessObjectManager<ISAPICalendarEvent, CalendarEvent>, ICalendarEventManager
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CalendarEventManager"/> class.
		/// </summary>
		/// <param name="dc">  
		/// <para>
		/// The dc.
		/// </para>
		/// </param>
		public CalendarEventManager(IUnitOfWork dc) : base(dc) {}
		
		/// <summary>
		/// Gets the item by id.
		/// </summary>
		/// <param name="id">The unique identifier.</param>
		/// <returns></returns>
		public override ISAPICalendarEvent GetItemById(int id)
		{
			// SingleOrDefault returns null for an unknown RecordID and throws if the id is
			// duplicated.
			return Table.SingleOrDefault(x=>x.RecordID == id);    
		}

		/// <summary>
		/// Returns an enumerable of calendar events for a specified month.
		/// </summary>
		/// <param name="eventDate">The month to return the events for.</param>
		/// <returns>An enumerable of calendar events for a specified month.</returns>
		public IEnumerable<ISAPICalendarEvent> GetCalendarEventsByMonth(DateTime eventDate)
		{
			// Uses only the year and month of eventDate, so its day and time do not matter. The
			// events come back in CalendarDate order, oldest first.
			return Table.Where(ce => ce.CalendarDate.Year == eventDate.Year && ce.CalendarDate.Month == eventDate.Month)
						.OrderBy(ce => ce.CalendarDate);
		}

		/// <summary>
		/// Returns an enumerable of calendar events for a specified date.
		/// </summary>
		/// <param name="eventDate">The date to return the events for.</param>
		/// <returns>An enumerable of calendar events for a specified date.</returns>
		public IEnumerable<ISAPICalendarEvent> GetCalendarEventsByDate(DateTime eventDate)
		{
			// The half-open interval from midnight to the next midnight covers the whole date
			// whatever the time on eventDate. Several events can fall on one date, so this returns
			// a deferred sequence rather than a single item.
			return Table.Where(ce => ce.CalendarDate >= eventDate.StartOfDay() && ce.CalendarDate < eventDate.StartOfNextDay());
		}
	}
}
