/*
 * Specialises PayrollCategoryManager for ISAPIExpensePayrollCategory and ExpensePayrollCategory.
 * The constructor only passes the unit of work to the base.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class ExpensePayrollCategoryManager : PayrollCategoryManager<ISAPIExpensePayrollCategory, ExpensePayrollCategory>, IExpensePayrollCategoryManager
	{
		public ExpensePayrollCategoryManager(IUnitOfWork dc)
			: base(dc)
		{
		}
	}
}
