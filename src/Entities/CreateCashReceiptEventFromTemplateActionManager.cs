/*
 * Specialises the generic ActionManager for ISAPICreateCashReceiptEventFromTemplateAction and
 * CreateCashReceiptEventFromTemplateAction. It adds nothing beyond forwarding the unit of work to
 * the base constructor.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class CreateCashReceiptEventFromTemplateActionManager : ActionManager<ISAPICreateCashReceiptEventFromTemplateAction, CreateCashReceiptEventFromTemplateAction>, ICreateCashReceiptEventFromTemplateActionManager
	{
		public CreateCashReceiptEventFromTemplateActionManager(IUnitOfWork dc)
			: base(dc)
		{
		}
	}
}
