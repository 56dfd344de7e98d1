using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// PromptUserToCreateGeneralAccountingEventFromTemplate Action Manager base class.
    /// </summary>
    public class PromptUserToCreateGeneralAccountingEventFromTemplateActionManager : ActionManager<ISAPIPromptUserToCreateGeneralAccountingEventFromTemplateAction, PromptUserToCreateGeneralAccountingEventFromTemplateAction>, IPromptUserToCreateGeneralAccountingEventFromTemplateActionManager
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dc">A unit of work.</param>
        public PromptUserToCreateGeneralAccountingEventFromTemplateActionManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }
}
