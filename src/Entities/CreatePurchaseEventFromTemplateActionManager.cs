/*
 * Specialises the generic ActionManager for ISAPICreatePurchaseEventFromTemplateAction and
 * CreatePurchaseEventFromTemplateAction, only forwarding the unit of work to the base constructor.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class CreatePurchaseEventFromTemplateActionManager : ActionManager<ISAPICreatePurchaseEventFromTemplateAction, CreatePurchaseEventFromTemplateAction>, ICreatePurchaseEventFromTemplateActionManager
	{
		public CreatePurchaseEventFromTemplateActionManager(IUnitOfWork dc)
			: base(dc)
		{
		}
	}
}
