/*
 * Declares the repository for prompt-user-to-create-transfer-money-from-template actions; it adds
 * no members, so all its behaviour comes from ActionRepository built with the profile.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class PromptUserToCreateTransferMoneyFromTemplateActionRepository
		: ActionRepository<ISAPIPromptUserToCreateTransferMoneyFromTemplateAction>
		, IPromptUserToCreateTransferMoneyFromTemplateActionRepository
	{
		internal PromptUserToCreateTransferMoneyFromTemplateActionRepository(IProductProfile profile)
			: base(profile)
		{
		}
	}
}
