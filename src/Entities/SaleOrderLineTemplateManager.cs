/*
 * Specializes the generic line template manager for plain sale order line templates; all behaviour
 * comes from the base class.
 */
#region

using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

#endregion

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class SaleOrderLineTemplateManager
		: SaleOrderLineTemplateBaseManager<ISAPISaleOrderLineTemplate, SaleOrderLineTemplate>,
			ISaleOrderLineTemplateManager
	{
		/// <summary>
		/// Hands the unit of work straight to the base manager.
		/// </summary>
		public SaleOrderLineTemplateManager(IUnitOfWork dc)
			: base(dc)
		{
		}
	}
}
