using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// PromptUserToCreateCashPaymentEventFromTemplate Action Manager base class.
    /// </summary>
    public class PromptUserToCreateCashPaymentEventFromTemplateActionManager : ActionManager<ISAPIPromptUserToCreateCashPaymentEventFromTemplateAction, PromptUserToCreateCashPaymentEventFromTemplateAction>, IPromptUserToCreateCashPaymentEventFromTemplateActionManager
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dc">A unit of work.</param>
        public PromptUserToCreateCashPaymentEventFromTemplateActionManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }
}
