/*
 * Creates calendar events solely through the inherited generic factory; it registers no types and
 * adds nothing beyond a constructor that passes the product profile to the base.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;

using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;




namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class CalendarEventFactory : AggregateFactory<ISAPICalendarEvent, CalendarEvent>,
		ICalendarEventFactory
	{
		public CalendarEventFactory(IProductProfile profile) : base(profile)
		{
		}
	}
}
