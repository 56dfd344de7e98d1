/*
 * Specialises PayrollCategoryManager for ISAPISuperannuationDeductionAfterTaxPayrollCategory and
 * SuperannuationDeductionAfterTaxPayrollCategory. The constructor adds nothing beyond handing the
 * unit of work to the base.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class SuperannuationDeductionAfterTaxPayrollCategoryManager : PayrollCategoryManager<ISAPISuperannuationDeductionAfterTaxPayrollCategory, SuperannuationDeductionAfterTaxPayrollCategory>, ISuperannuationDeductionAfterTaxPayrollCategoryManager
	{
		public SuperannuationDeductionAfterTaxPayrollCategoryManager(IUnitOfWork dc)
			: base(dc)
		{
		}
	}
}
