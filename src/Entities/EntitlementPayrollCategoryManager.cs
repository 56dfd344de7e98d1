/*
 * Internal specialisation of PayrollCategoryManager for ISAPIEntitlementPayrollCategory and
 * EntitlementPayrollCategory. The constructor only passes the unit of work to the base.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	internal class EntitlementPayrollCategoryManager : PayrollCategoryManager<ISAPIEntitlementPayrollCategory, EntitlementPayrollCategory>, IEntitlementPayrollCategoryManager
	{
		public EntitlementPayrollCategoryManager(IUnitOfWork dc)
			: base(dc)
		{
		}
	}
}
