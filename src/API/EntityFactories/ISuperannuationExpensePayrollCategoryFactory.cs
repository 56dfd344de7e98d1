/*
 * Fixes ISuperannuationPayrollCategoryFactory to ISAPISuperannuationExpensePayrollCategory items
 * and adds no members.
 */
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    public interface ISuperannuationExpensePayrollCategoryFactory : ISuperannuationPayrollCategoryFactory<ISAPISuperannuationExpensePayrollCategory>
    {
    }
}
