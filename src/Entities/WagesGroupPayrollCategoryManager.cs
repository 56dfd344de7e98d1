/*
 * Specialises the payroll-category manager base for wages group categories; the constructor only
 * forwards the unit of work, and nothing is overridden.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class WagesGroupPayrollCategoryManager : PayrollCategoryManager<ISAPIWagesGroupPayrollCategory, WagesGroupPayrollCategory>, IWagesGroupPayrollCategoryManager
    {
        public WagesGroupPayrollCategoryManager(IUnitOfWork dc) : base(dc) { }   
    }
}
