/*
 * Specialises the payroll-category manager base for hourly group categories; the constructor only
 * hands on the unit of work, and nothing is overridden.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class HourlyGroupPayrollCategoryManager : PayrollCategoryManager<ISAPIHourlyGroupPayrollCategory, HourlyGroupPayrollCategory>, IHourlyGroupPayrollCategoryManager
    {
        public HourlyGroupPayrollCategoryManager(IUnitOfWork dc) : base(dc) { }
    }
}
