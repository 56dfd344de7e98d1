/*
 * Exposes calendar day entities through ICalendarDayFactory. It has nothing beyond the constructor
 * that takes a profile, so all creation comes from AggregateFactory, and it registers no type
 * pairing.
 */
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class CalendarDayFactory : AggregateFactory<ISAPICalendarDay, CalendarDay>, ICalendarDayFactory
	{
		#region Constructor

		public CalendarDayFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile) { }

		#endregion // Constructor
	}
}
