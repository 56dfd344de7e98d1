/*
 * Binds the generic action-manager base to the create-transfer-money-from-template action
 * interface and its data entity, and adds nothing of its own.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class CreateTransferMoneyFromTemplateActionManager : ActionManager<VALNEVIK.Huxley.Services.API.Entities.ISAPICreateTransferMoneyFromTemplateAction, VALNEVIK.Huxley.BusinessLayer.Entities.CreateTransferMoneyEventFromTemplateAction>, VALNEVIK.Huxley.BusinessLayer.API.Managers.ICreateTransferMoneyFromTemplateActionManager, VALNEVIK.Huxley.BusinessLayer.API.Managers.IActionManager<VALNEVIK.Huxley.Services.API.Entities.ISAPICreateTransferMoneyFromTemplateAction>, VALNEVIK.Huxley.BusinessLayer.API.Managers.IBusinessObjectManager<VALNEVIK.Huxley.Services.API.Entities.ISAPICreateTransferMoneyFromTemplateAction>, VALNEVIK.Huxley.API.Core.IBusinessObjectManagerBase
    {
        /// <summary>
        /// Only passes the unit of work on; querying and persistence come from the ActionManager
        /// base.
        /// </summary>
        public CreateTransferMoneyFromTemplateActionManager(VALNEVIK.Huxley.BusinessLayer.Core.IUnitOfWork dc) : base(dc) {
        }
    }
}
