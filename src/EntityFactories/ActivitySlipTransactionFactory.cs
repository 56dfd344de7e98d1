/*
 * Creates activity slip transactions and their lines through the inherited generic factory. The
 * static constructor registers both the transaction and line interfaces against their concrete
 * classes. GetNewItem is overridden to construct the transaction directly, and GetNewLine returns
 * separate line objects for callers to attach.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.TimeBilling;
using VALNEVIK.Huxley.Services.API.TimeBilling.Services;


namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class ActivitySlipTransactionFactory : AggregateFactory<ISAPIActivitySlipTransaction, ActivitySlipTransaction>, IActivitySlipTransactionFactory
	{
        static ActivitySlipTransactionFactory()
        {
            // Add entity type and concrete object type to the factory

            RegisterType(typeof(IActivitySlipTransaction), typeof(ActivitySlipTransaction));
            // The line interface is registered as well, so it resolves to the concrete line class
            // just as the transaction interface does.
            RegisterType(typeof(IActivitySlipTransactionLine), typeof(ActivitySlipTransactionLine));
        }

        public ActivitySlipTransactionFactory(IProductProfile profile)
			: base(profile)
		{

		}

		public override ISAPIActivitySlipTransaction GetNewItem()
		{
			return new ActivitySlipTransaction();
		}

		/// <summary>
		/// The new line is not attached to any transaction by this method.
		/// </summary>
		public ISAPIActivitySlipTransactionLine GetNewLine()
		{
			return new ActivitySlipTransactionLine();
		}
	}
}
