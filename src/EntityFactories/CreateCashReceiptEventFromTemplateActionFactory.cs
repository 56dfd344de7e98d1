/*
 * Supplies cash receipt from template action entities. All factory behaviour comes from
 * AggregateFactory, and this class adds only a one-time type registration and a constructor that
 * passes the product profile to the base.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{   
	/// <summary>
	/// Uses the same generic pattern as the other template action factories here, differing only in
	/// the interface and entity types it is closed over.
	/// </summary>
	internal class CreateCashReceiptEventFromTemplateActionFactory : AggregateFactory<ISAPICreateCashReceiptEventFromTemplateAction, VALNEVIK.Huxley.BusinessLayer.Entities.CreateCashReceiptEventFromTemplateAction>, ICreateCashReceiptEventFromTemplateActionFactory
	{
		#region constructors
		
		// static constructor
		static CreateCashReceiptEventFromTemplateActionFactory()
		{
			// Runs once before first use, so the API interface is registered against its entity
			// before any instance of this factory does work.
			RegisterType(typeof(Huxley.API.Entities.ICreateCashReceiptEventFromTemplateAction), typeof(CreateCashReceiptEventFromTemplateAction));
		}

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public CreateCashReceiptEventFromTemplateActionFactory(IProductProfile profile) : base (profile)
		{
			
		}
		
		#endregion
	}
}
