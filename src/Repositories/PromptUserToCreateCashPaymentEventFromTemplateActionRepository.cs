/*
 * Repository for the cash-payment-event-from-template prompt action. It declares no members, so
 * all of its behaviour is inherited from ActionRepository, closed over that action's interface.
 */
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.API.Configuration;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class PromptUserToCreateCashPaymentEventFromTemplateActionRepository : ActionRepository<ISAPIPromptUserToCreateCashPaymentEventFromTemplateAction>, IPromptUserToCreateCashPaymentEventFromTemplateActionRepository, IRepository<ISAPIPromptUserToCreateCashPaymentEventFromTemplateAction>, IRepositoryBase
	{
        /// <summary>
        /// Being internal, it can be created only within this assembly or a friend assembly. The
        /// profile goes to the base unchanged.
        /// </summary>
        internal PromptUserToCreateCashPaymentEventFromTemplateActionRepository(IProductProfile profile) : base(profile) { }
	}
}
