/*
 * Supplies general accounting event from template action entities. The one-time registration in
 * the static constructor pairs the API interface with the concrete entity, and creation and
 * duplication are left to AggregateFactory.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{   
	/// <summary>
	/// Adds no overrides, so GetNewItem and DuplicateItem behave exactly as AggregateFactory
	/// defines them for this entity type.
	/// </summary>
	internal class CreateGeneralAccountingEventFromTemplateActionFactory : AggregateFactory<ISAPICreateGeneralAccountingEventFromTemplateAction, VALNEVIK.Huxley.BusinessLayer.Entities.CreateGeneralAccountingEventFromTemplateAction>, ICreateGeneralAccountingEventFromTemplateActionFactory
	{
		#region constructors
		
		// static constructor
		static CreateGeneralAccountingEventFromTemplateActionFactory()
		{
			// The static constructor guarantees this call happens once and before any use of the
			// class, whichever thread gets there first.
			RegisterType(typeof(Huxley.API.Entities.ICreateGeneralAccountingEventFromTemplateAction), typeof(CreateGeneralAccountingEventFromTemplateAction));
		}

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public CreateGeneralAccountingEventFromTemplateActionFactory(IProductProfile profile) : base (profile)
		{
			
		}
		
		#endregion
	}
}
