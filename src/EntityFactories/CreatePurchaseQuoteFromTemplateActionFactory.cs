/*
 * Supplies purchase quote from template action entities. The interface-to-entity registration
 * happens once in the static constructor, and the constructor only forwards the product profile to
 * AggregateFactory, which does all the real work.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{   
	/// <summary>
	/// Overrides nothing, so new and duplicated items come from the base class's default logic for
	/// this entity.
	/// </summary>
	internal class CreatePurchaseQuoteFromTemplateActionFactory : AggregateFactory<ISAPICreatePurchaseQuoteFromTemplateAction, VALNEVIK.Huxley.BusinessLayer.Entities.CreatePurchaseQuoteFromTemplateAction>, ICreatePurchaseQuoteFromTemplateActionFactory
	{
		#region constructors
		
		// static constructor
		static CreatePurchaseQuoteFromTemplateActionFactory()
		{
			// The runtime runs this exactly once before the class is first used, so later
			// instances do not repeat the registration.
			RegisterType(typeof(Huxley.API.Entities.ICreatePurchaseQuoteFromTemplateAction), typeof(CreatePurchaseQuoteFromTemplateAction));
		}

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public CreatePurchaseQuoteFromTemplateActionFactory(IProductProfile profile) : base (profile)
		{
			
		}
		
		#endregion
	}
}
