using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Provides data access functionality for employee payroll history.
    /// </summary>
    public class EmployeePayrollHistoryRepository : Repository<ISAPIEmployeePayrollHistory>, IEmployeePayrollHistoryRepository
    {
        #region **** Constructors and Destructors ****

        /// <summary>
        /// Initializes a new instance of the <see cref="EmployeePayrollHistoryRepository"/> class.
        /// </summary>
        /// <param name="profile">The application profile.</param>
        internal EmployeePayrollHistoryRepository(IProductProfile profile)
            : base(profile)
        {
        }

        #endregion
    }
}
