/*
 * Supplies generic from template action entities. The static constructor registers the public API
 * interface with the concrete CreateFromTemplateAction, and everything else is inherited from
 * AggregateFactory.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{   
	/// <summary>
	/// Holds no state of its own; the profile passed to the constructor goes straight to the base
	/// class.
	/// </summary>
	internal class CreateFromTemplateActionFactory : AggregateFactory<ISAPICreateFromTemplateAction, VALNEVIK.Huxley.BusinessLayer.Entities.CreateFromTemplateAction>, ICreateFromTemplateActionFactory
	{
		#region constructors
		
		// static constructor
		static CreateFromTemplateActionFactory()
		{
			// This registration happens once per class, before the first instance is created.
			RegisterType(typeof(Huxley.API.Entities.ICreateFromTemplateAction), typeof(CreateFromTemplateAction));
		}

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public CreateFromTemplateActionFactory(IProductProfile profile) : base (profile)
		{
			
		}
		
		#endregion
	}
}
