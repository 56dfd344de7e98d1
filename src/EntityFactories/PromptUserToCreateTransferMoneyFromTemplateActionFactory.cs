/*
 * Supplies prompt-user-to-create-transfer-money-from-template action entities through
 * AggregateFactory, and declares no creation members of its own. It adds a one-time type
 * registration and passes the product profile to the base.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class PromptUserToCreateTransferMoneyFromTemplateActionFactory : AggregateFactory<ISAPIPromptUserToCreateTransferMoneyFromTemplateAction, PromptUserToCreateMoneyTransferEventFromTemplateAction>, IPromptUserToCreateTransferMoneyFromTemplateActionFactory
	{
		/// <summary>
		/// Runs once before first use. It pairs the prompt action interface with the concrete
		/// PromptUserToCreateMoneyTransferEventFromTemplateAction class.
		/// </summary>
		static PromptUserToCreateTransferMoneyFromTemplateActionFactory()
		{
			RegisterType(typeof(IPromptUserToCreateTransferMoneyFromTemplateAction), typeof(PromptUserToCreateMoneyTransferEventFromTemplateAction));
		}

		public PromptUserToCreateTransferMoneyFromTemplateActionFactory(IProductProfile profile)
			: base(profile)
		{
		}
	}
}
