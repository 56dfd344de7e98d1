using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// PromptUserToCreateCashReceiptEventFromTemplate Action Manager base class.
    /// </summary>
    public class PromptUserToCreateCashReceiptEventFromTemplateActionManager : ActionManager<ISAPIPromptUserToCreateCashReceiptEventFromTemplateAction, PromptUserToCreateCashReceiptEventFromTemplateAction>, IPromptUserToCreateCashReceiptEventFromTemplateActionManager
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dc">A unit of work.</param>
        public PromptUserToCreateCashReceiptEventFromTemplateActionManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }
}
