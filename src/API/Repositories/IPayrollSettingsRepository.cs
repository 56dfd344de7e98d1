using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Repository for payroll settings. GetPayrollSettings returns the current settings rather than
    /// looking them up by key.
    /// </summary>
    public interface IPayrollSettingsRepository : IRepository<ISAPIPayrollSettings>
    {
        /// <summary>
        /// Gets current payroll settings.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <returns>Payroll Settings.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        IPayrollSettings GetPayrollSettings(IUnitOfWork uow);
    }
}
