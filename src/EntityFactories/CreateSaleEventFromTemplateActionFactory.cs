/*
 * Supplies sale event from template action entities. The class registers its API interface against
 * the concrete entity once and otherwise inherits all creation and duplication logic from
 * AggregateFactory.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{   
	/// <summary>
	/// Passes its profile to AggregateFactory and keeps no state of its own.
	/// </summary>
	internal class CreateSaleEventFromTemplateActionFactory : AggregateFactory<ISAPICreateSaleEventFromTemplateAction, VALNEVIK.Huxley.BusinessLayer.Entities.CreateSaleEventFromTemplateAction>, ICreateSaleEventFromTemplateActionFactory
	{
		#region constructors
		
		// static constructor
		static CreateSaleEventFromTemplateActionFactory()
		{
			// Runs a single time, before first use of the class, so the registration is in place
			// before any instance is constructed.
			RegisterType(typeof(Huxley.API.Entities.ICreateSaleEventFromTemplateAction), typeof(CreateSaleEventFromTemplateAction));
		}

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public CreateSaleEventFromTemplateActionFactory(IProductProfile profile) : base (profile)
		{
			
		}
		
		#endregion
	}
}
