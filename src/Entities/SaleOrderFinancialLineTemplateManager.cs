/*
 * Specializes the generic line template manager for financial line templates; all lookup and
 * persistence behaviour comes from the base class.
 */
#region

using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

#endregion

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class SaleOrderFinancialLineTemplateManager
		: SaleOrderLineTemplateBaseManager<ISAPISaleOrderFinancialLineTemplate, SaleOrderFinancialLineTemplate>,
			ISaleOrderFinancialLineTemplateManager
	{
		/// <summary>
		/// Hands the unit of work straight to the base manager.
		/// </summary>
		public SaleOrderFinancialLineTemplateManager(IUnitOfWork dc)
			: base(dc)
		{
		}
	}
}
