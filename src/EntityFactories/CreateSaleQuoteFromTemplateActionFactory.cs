/*
 * Supplies sale quote from template action entities. The static constructor registers the API
 * interface with the concrete entity, and the instance constructor forwards the product profile to
 * AggregateFactory, which provides every operation.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{   
	/// <summary>
	/// Holds no fields and overrides no members, so its behaviour is the base class's for this
	/// entity.
	/// </summary>
	internal class CreateSaleQuoteFromTemplateActionFactory : AggregateFactory<ISAPICreateSaleQuoteFromTemplateAction, VALNEVIK.Huxley.BusinessLayer.Entities.CreateSaleQuoteFromTemplateAction>, ICreateSaleQuoteFromTemplateActionFactory
	{
		#region constructors
		
		// static constructor
		static CreateSaleQuoteFromTemplateActionFactory()
		{
			// Runs once, before the first instance or static access, so later constructions do not
			// repeat this registration.
			RegisterType(typeof(Huxley.API.Entities.ICreateSaleQuoteFromTemplateAction), typeof(CreateSaleQuoteFromTemplateAction));
		}

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public CreateSaleQuoteFromTemplateActionFactory(IProductProfile profile) : base (profile)
		{
			
		}
		
		#endregion
	}
}
