/*
 * Supplies activity slips through the inherited generic factory; the static constructor registers
 * the activity slip interface against its concrete class before the factory type is first used.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.TimeBilling;


namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class ActivitySlipFactory : AggregateFactory<ISAPIActivitySlip, ActivitySlip>, IActivitySlipFactory
	{

		/// <summary>
		/// Placing registration here means it happens once for the type, however many factory
		/// instances are created.
		/// </summary>
		static ActivitySlipFactory()
		{
			//Add entity type and concrete object type to the factory
			RegisterType(typeof(IActivitySlip), typeof(ActivitySlip));
		}

		public ActivitySlipFactory(IProductProfile profile)
			: base(profile)
		{

		}
	}
}
