/*
 * Specializes the generic line template manager for item line templates; all lookup and
 * persistence behaviour comes from the base class.
 */
#region

using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

#endregion

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class SaleOrderItemLineTemplateManager
		: SaleOrderLineTemplateBaseManager<ISAPISaleOrderItemLineTemplate, SaleOrderItemLineTemplate>,
			ISaleOrderItemLineTemplateManager
	{
		/// <summary>
		/// Hands the unit of work straight to the base manager.
		/// </summary>
		public SaleOrderItemLineTemplateManager(IUnitOfWork dc)
			: base(dc)
		{
		}
	}
}
