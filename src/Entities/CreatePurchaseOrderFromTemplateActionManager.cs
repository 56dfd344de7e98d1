/*
 * Specialises the generic ActionManager for ISAPICreatePurchaseOrderFromTemplateAction and
 * CreatePurchaseOrderFromTemplateAction, only forwarding the unit of work to the base constructor.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class CreatePurchaseOrderFromTemplateActionManager : ActionManager<ISAPICreatePurchaseOrderFromTemplateAction, CreatePurchaseOrderFromTemplateAction>, ICreatePurchaseOrderFromTemplateActionManager
	{
		public CreatePurchaseOrderFromTemplateActionManager(IUnitOfWork dc)
			: base(dc)
		{
		}
	}
}
