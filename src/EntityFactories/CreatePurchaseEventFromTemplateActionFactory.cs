/*
 * Supplies purchase event from template action entities. The class registers the API interface
 * with the concrete entity once, then relies entirely on AggregateFactory, to which it passes its
 * product profile.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{   
	/// <summary>
	/// Has no members beyond its constructors; behaviour changes for this entity belong in the base
	/// class or a new override here.
	/// </summary>
	internal class CreatePurchaseEventFromTemplateActionFactory : AggregateFactory<ISAPICreatePurchaseEventFromTemplateAction, VALNEVIK.Huxley.BusinessLayer.Entities.CreatePurchaseEventFromTemplateAction>, ICreatePurchaseEventFromTemplateActionFactory
	{
		#region constructors
		
		// static constructor
		static CreatePurchaseEventFromTemplateActionFactory()
		{
			// Runs once before the first instance exists, so the registration is always made
			// before any factory method is called.
			RegisterType(typeof(Huxley.API.Entities.ICreatePurchaseEventFromTemplateAction), typeof(CreatePurchaseEventFromTemplateAction));
		}

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public CreatePurchaseEventFromTemplateActionFactory(IProductProfile profile) : base (profile)
		{
			
		}
		
		#endregion
	}
}
