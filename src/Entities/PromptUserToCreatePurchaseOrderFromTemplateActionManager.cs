using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// PromptUserToCreatePurchaseOrderFromTemplate Action Manager base class.
    /// </summary>
    public class PromptUserToCreatePurchaseOrderFromTemplateActionManager : ActionManager<ISAPIPromptUserToCreatePurchaseOrderFromTemplateAction, PromptUserToCreatePurchaseOrderFromTemplateAction>, IPromptUserToCreatePurchaseOrderFromTemplateActionManager
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dc">A unit of work.</param>
        public PromptUserToCreatePurchaseOrderFromTemplateActionManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }
}
