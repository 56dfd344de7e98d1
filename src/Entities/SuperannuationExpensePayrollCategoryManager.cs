/*
 * Specialises PayrollCategoryManager for ISAPISuperannuationExpensePayrollCategory and
 * SuperannuationExpensePayrollCategory. The constructor only hands the unit of work to the base.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class SuperannuationExpensePayrollCategoryManager : PayrollCategoryManager<ISAPISuperannuationExpensePayrollCategory, SuperannuationExpensePayrollCategory>, ISuperannuationExpensePayrollCategoryManager
	{
		public SuperannuationExpensePayrollCategoryManager(IUnitOfWork dc)
			: base(dc)
		{
		}
	}
}
