/*
 * Specialises PayrollCategoryManager for ISAPIDeductionPayrollCategory and
 * DeductionPayrollCategory. The constructor only passes the unit of work to the base.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class DeductionPayrollCategoryManager : PayrollCategoryManager<ISAPIDeductionPayrollCategory, DeductionPayrollCategory>, IDeductionPayrollCategoryManager
	{
		public DeductionPayrollCategoryManager(IUnitOfWork dc)
			: base(dc)
		{
		}
	}
}
