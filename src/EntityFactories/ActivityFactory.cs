/*
 * Supplies activity entities through the inherited generic factory; the static constructor
 * registers the activity interface against its concrete class before the factory type is first
 * used.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.TimeBilling;


namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class ActivityFactory : AggregateFactory<ISAPIActivity, Activity>, IActivityFactory
	{


		/// <summary>
		/// Registration sits in the static constructor so it runs once for the type rather than
		/// once per factory instance.
		/// </summary>
		static ActivityFactory()
		{
			// Add entity type and concrete object type to the factory

			RegisterType(typeof(IActivity), typeof(Activity));
		}

		public ActivityFactory(IProductProfile profile)
			: base(profile)
		{

		}
	}
}
