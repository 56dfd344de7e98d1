using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// PromptUserToCreatePurchaseEventFromTemplate Action Manager base class.
    /// </summary>
    public class PromptUserToCreatePurchaseEventFromTemplateActionManager : ActionManager<ISAPIPromptUserToCreatePurchaseEventFromTemplateAction, PromptUserToCreatePurchaseEventFromTemplateAction>, IPromptUserToCreatePurchaseEventFromTemplateActionManager
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dc">A unit of work.</param>
        public PromptUserToCreatePurchaseEventFromTemplateActionManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }
}
