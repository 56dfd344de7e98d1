/*
 * Specialises the generic ActionManager for ISAPICreateGeneralAccountingEventFromTemplateAction
 * and CreateGeneralAccountingEventFromTemplateAction. It adds nothing beyond forwarding the unit
 * of work to the base constructor.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class CreateGeneralAccountingEventFromTemplateActionManager : ActionManager<ISAPICreateGeneralAccountingEventFromTemplateAction, CreateGeneralAccountingEventFromTemplateAction>, ICreateGeneralAccountingEventFromTemplateActionManager
	{
		public CreateGeneralAccountingEventFromTemplateActionManager(IUnitOfWork dc)
			: base(dc)
		{
		}
	}
}
