using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// PromptUserToCreatePurchaseQuoteFromTemplate Action Manager base class.
    /// </summary>
    public class PromptUserToCreatePurchaseQuoteFromTemplateActionManager : ActionManager<ISAPIPromptUserToCreatePurchaseQuoteFromTemplateAction, PromptUserToCreatePurchaseQuoteFromTemplateAction>, IPromptUserToCreatePurchaseQuoteFromTemplateActionManager
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dc">A unit of work.</param>
        public PromptUserToCreatePurchaseQuoteFromTemplateActionManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }
}
