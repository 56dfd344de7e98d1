/*
 * Declares a factory contract for wages payroll categories that extends the generic aggregate
 * factory with a creator for hourly wages items.
 */
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    public interface IWagesPayrollCategoryFactory : IAggregateFactory<ISAPIWagesPayrollCategory>
    {
        ISAPIWagesPayrollCategory GetNewHourlyWagesItem();
    }
}
