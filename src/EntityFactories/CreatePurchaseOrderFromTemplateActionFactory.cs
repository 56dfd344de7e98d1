/*
 * Supplies purchase order from template action entities. A static constructor registers the API
 * interface with the concrete entity, and every other behaviour, including creation and
 * duplication, is inherited from AggregateFactory.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{   
	/// <summary>
	/// Adds no state, so instances differ only in the product profile given to the base.
	/// </summary>
	internal class CreatePurchaseOrderFromTemplateActionFactory : AggregateFactory<ISAPICreatePurchaseOrderFromTemplateAction, VALNEVIK.Huxley.BusinessLayer.Entities.CreatePurchaseOrderFromTemplateAction>, ICreatePurchaseOrderFromTemplateActionFactory
	{
		#region constructors
		
		// static constructor
		static CreatePurchaseOrderFromTemplateActionFactory()
		{
			// Runs once per class and before first use, so the mapping from this API interface to
			// its entity exists before the factory is asked for anything.
			RegisterType(typeof(Huxley.API.Entities.ICreatePurchaseOrderFromTemplateAction), typeof(CreatePurchaseOrderFromTemplateAction));
		}

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public CreatePurchaseOrderFromTemplateActionFactory(IProductProfile profile) : base (profile)
		{
			
		}
		
		#endregion
	}
}
