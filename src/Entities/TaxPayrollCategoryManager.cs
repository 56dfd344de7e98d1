/*
 * Payroll category manager fixed to tax categories. All behaviour comes from
 * PayrollCategoryManager, and the unit of work is handed straight to it.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class TaxPayrollCategoryManager : PayrollCategoryManager<ISAPITaxPayrollCategory, TaxPayrollCategory>, ITaxPayrollCategoryManager
	{
		public TaxPayrollCategoryManager(IUnitOfWork dc) : base(dc)
		{
		}
	}
}
