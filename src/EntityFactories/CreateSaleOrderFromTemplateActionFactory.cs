/*
 * Supplies sale order from template action entities. A one-time static registration links the API
 * interface with the concrete entity, and the remaining behaviour, including new and duplicate
 * items, is inherited from AggregateFactory.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{   
	/// <summary>
	/// Defines nothing beyond its constructors, so any sale order specific defaults would need a
	/// GetNewItem override here.
	/// </summary>
	internal class CreateSaleOrderFromTemplateActionFactory : AggregateFactory<ISAPICreateSaleOrderFromTemplateAction, VALNEVIK.Huxley.BusinessLayer.Entities.CreateSaleOrderFromTemplateAction>, ICreateSaleOrderFromTemplateActionFactory
	{
		#region constructors
		
		// static constructor
		static CreateSaleOrderFromTemplateActionFactory()
		{
			// Executed once before the class is first touched, so this mapping is registered ahead
			// of any factory call.
			RegisterType(typeof(Huxley.API.Entities.ICreateSaleOrderFromTemplateAction), typeof(CreateSaleOrderFromTemplateAction));
		}

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public CreateSaleOrderFromTemplateActionFactory(IProductProfile profile) : base (profile)
		{
			
		}
		
		#endregion
	}
}
