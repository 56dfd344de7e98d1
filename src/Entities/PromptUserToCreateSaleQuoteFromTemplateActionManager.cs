/*
 * Adds no logic of its own; all behaviour comes from the ActionManager base, specialised here for
 * the sale-quote-from-template prompt action types.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class PromptUserToCreateSaleQuoteFromTemplateActionManager : ActionManager<ISAPIPromptUserToCreateSaleQuoteFromTemplateAction, PromptUserToCreateSaleQuoteFromTemplateAction>
        , IPromptUserToCreateSaleQuoteFromTemplateActionManager
    {
        /// <summary>
        /// Hands the unit of work straight to the base; nothing is stored here.
        /// </summary>
        public PromptUserToCreateSaleQuoteFromTemplateActionManager(IUnitOfWork dc) : base(dc)
        {
        }
    }
}
