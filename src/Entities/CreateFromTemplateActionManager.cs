/*
 * Specialises ActionManager for ISAPICreateFromTemplateAction and CreateFromTemplateAction,
 * forwarding the unit of work to the base with nothing added.
 */
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class CreateFromTemplateActionManager : ActionManager<ISAPICreateFromTemplateAction, CreateFromTemplateAction>
	{
		public CreateFromTemplateActionManager(IUnitOfWork dc)
			: base(dc)
		{
		}
	}
}
