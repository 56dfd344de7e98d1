using System.Linq;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Class PayrollSettingsRepository.
    /// </summary>
    public class PayrollSettingsRepository : Repository<ISAPIPayrollSettings>, IPayrollSettingsRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PayrollSettingsRepository"/> class.
        /// </summary>
        /// <param name="productProfile">The product profile.</param>
        internal PayrollSettingsRepository(VALNEVIK.Huxley.API.Configuration.IProductProfile productProfile) : base(productProfile)
        {
        }

        /// <summary>
        /// Gets the payroll settings.
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <returns>IPayrollSettings.</returns>
        public IPayrollSettings GetPayrollSettings(Huxley.BusinessLayer.Core.IUnitOfWork uow)
        {
            // Settings are read as one row. With no row the result is null, and if there are
            // several rows the first one the database returns is used.
            return (from item in uow.GetTable<PayrollSettings>(false) select item).FirstOrDefault();
        }
    }
}
