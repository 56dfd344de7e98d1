/*
 * Specialises PayrollCategoryManager for ISAPISuperannuationDeductionBeforeTaxPayrollCategory and
 * SuperannuationDeductionBeforeTaxPayrollCategory. The constructor adds nothing beyond handing the
 * unit of work to the base.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class SuperannuationDeductionBeforeTaxPayrollCategoryManager : PayrollCategoryManager<ISAPISuperannuationDeductionBeforeTaxPayrollCategory, SuperannuationDeductionBeforeTaxPayrollCategory>, ISuperannuationDeductionBeforeTaxPayrollCategoryManager
	{
		public SuperannuationDeductionBeforeTaxPayrollCategoryManager(IUnitOfWork dc)
			: base(dc)
		{
		}
	}
}
