/*
 * Specialises the generic ActionManager for ISAPICreateCashPaymentEventFromTemplateAction and
 * CreateCashPaymentEventFromTemplateAction. It adds nothing beyond forwarding the unit of work to
 * the base constructor.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class CreateCashPaymentEventFromTemplateActionManager : ActionManager<ISAPICreateCashPaymentEventFromTemplateAction, CreateCashPaymentEventFromTemplateAction>, ICreateCashPaymentEventFromTemplateActionManager
	{
		public CreateCashPaymentEventFromTemplateActionManager(IUnitOfWork dc)
			: base(dc)
		{
		}
	}
}
