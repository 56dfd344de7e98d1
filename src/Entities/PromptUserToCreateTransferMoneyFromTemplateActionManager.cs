/*
 * Binds the generic action-manager base to the prompt-user-to-create-transfer-money-from-template
 * action interface and its data entity; it adds no members beyond the constructor.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class PromptUserToCreateTransferMoneyFromTemplateActionManager : ActionManager<VALNEVIK.Huxley.Services.API.Entities.ISAPIPromptUserToCreateTransferMoneyFromTemplateAction, VALNEVIK.Huxley.BusinessLayer.Entities.PromptUserToCreateMoneyTransferEventFromTemplateAction>, VALNEVIK.Huxley.BusinessLayer.API.Managers.IPromptUserToCreateTransferMoneyFromTemplateActionManager, VALNEVIK.Huxley.BusinessLayer.API.Managers.IActionManager<VALNEVIK.Huxley.Services.API.Entities.ISAPIPromptUserToCreateTransferMoneyFromTemplateAction>, VALNEVIK.Huxley.BusinessLayer.API.Managers.IBusinessObjectManager<VALNEVIK.Huxley.Services.API.Entities.ISAPIPromptUserToCreateTransferMoneyFromTemplateAction>, VALNEVIK.Huxley.API.Core.IBusinessObjectManagerBase
    {
        /// <summary>
        /// Only forwards the unit of work to ActionManager, which supplies the querying and
        /// persistence this manager exposes.
        /// </summary>
        public PromptUserToCreateTransferMoneyFromTemplateActionManager(VALNEVIK.Huxley.BusinessLayer.Core.IUnitOfWork dc) : base(dc) {
        }
    }
}
