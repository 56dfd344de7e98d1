/*
 * Supplies cash payment from template action entities. The static constructor registers the API
 * interface against the concrete entity, and all other behaviour is inherited unchanged from
 * AggregateFactory.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{   
	/// <summary>
	/// Closes AggregateFactory over the services interface and the business-layer entity, and adds
	/// ICreateCashPaymentEventFromTemplateActionFactory so callers can resolve it by that contract.
	/// </summary>
	internal class CreateCashPaymentEventFromTemplateActionFactory : AggregateFactory<ISAPICreateCashPaymentEventFromTemplateAction, VALNEVIK.Huxley.BusinessLayer.Entities.CreateCashPaymentEventFromTemplateAction>, ICreateCashPaymentEventFromTemplateActionFactory
	{
		#region constructors
		
		// static constructor
		static CreateCashPaymentEventFromTemplateActionFactory()
		{
			// A static constructor runs once, before the class is first used, so this registration
			// is in place before any instance is handed out.
			RegisterType(typeof(Huxley.API.Entities.ICreateCashPaymentEventFromTemplateAction), typeof(CreateCashPaymentEventFromTemplateAction));
		}

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public CreateCashPaymentEventFromTemplateActionFactory(IProductProfile profile) : base (profile)
		{
			
		}
		
		#endregion
	}
}
