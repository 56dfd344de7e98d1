/*
 * Creates activity transactions and their lines through the inherited generic factory. The static
 * constructor registers both the transaction and line interfaces against their concrete classes.
 * GetNewItem is overridden to construct the transaction directly, and GetNewLine returns separate
 * line objects for callers to attach.
 */
using VALNEVIK.Huxley.API.Configuration;

using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.TimeBilling;
using VALNEVIK.Huxley.Services.API.TimeBilling.Services;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class ActivityTransactionFactory : AggregateFactory<ISAPIActivityTransaction, ActivityTransaction>, IActivityTransactionFactory
	{
        static ActivityTransactionFactory()
        {
            // Add entity type and concrete object type to the factory

            RegisterType(typeof(IActivityTransaction), typeof(ActivityTransaction));
            // The line interface is registered too, so it maps to the concrete line class
            // alongside the transaction mapping.
            RegisterType(typeof(IActivityTransactionLine), typeof(ActivityTransactionLine));
        }


        public ActivityTransactionFactory(IProductProfile profile)
			: base(profile)
		{

		}


		public override ISAPIActivityTransaction GetNewItem()
		{
			return new ActivityTransaction();
		}
		
		/// <summary>
		/// The returned line belongs to no transaction until a caller adds it.
		/// </summary>
		public ISAPIActivityTransactionLine GetNewLine()
		{
			return new ActivityTransactionLine();
		}
	}
}
