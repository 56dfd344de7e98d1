/*
 * Specializes the generic line template manager for header line templates; all lookup and
 * persistence behaviour comes from the base class.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class SaleOrderHeaderLineTemplateManager
		: SaleOrderLineTemplateBaseManager<ISAPISaleOrderHeaderLineTemplate, SaleOrderHeaderLineTemplate>,
			ISaleOrderHeaderLineTemplateManager
	{
		/// <summary>
		/// Hands the unit of work straight to the base manager.
		/// </summary>
		public SaleOrderHeaderLineTemplateManager(IUnitOfWork dc)
			: base(dc)
		{
		}
	}
}
