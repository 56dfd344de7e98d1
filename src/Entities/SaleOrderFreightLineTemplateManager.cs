/*
 * Specializes the generic line template manager for freight line templates; all lookup and
 * persistence behaviour comes from the base class.
 */
#region

using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

#endregion

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class SaleOrderFreightLineTemplateManager
		: SaleOrderLineTemplateBaseManager<ISAPISaleOrderFreightLineTemplate, SaleOrderFreightLineTemplate>,
			ISaleOrderFreightLineTemplateManager
	{
		/// <summary>
		/// Hands the unit of work straight to the base manager.
		/// </summary>
		public SaleOrderFreightLineTemplateManager(IUnitOfWork dc)
			: base(dc)
		{
		}
	}
}
