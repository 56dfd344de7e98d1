#region Using Directives

using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

#endregion

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// <b>Repository</b> for the <c>PaySuper.EmployeeTimeRate</c> table.
    /// </summary>
    public class HourlyGroupPayrollCategoryRepository : Repository<ISAPIHourlyGroupPayrollCategory>, IHourlyGroupPayrollCategoryRepository
    {
       #region Constructors
        /// <summary>
        /// This method is exposed only internally. External applications will create a 
        /// <b>ComponentFactory</b> object, set certain preferences in the object and then 
        /// call the <see cref="ComponentFactory.GetRepositoryInstance"/> method. 
        /// </summary>
        /// <param name="profile">Contains product data to be used by this repository,
        /// such as creator ID, is update allowed, etc.</param>
        internal HourlyGroupPayrollCategoryRepository(IProductProfile profile) : base(profile) { }
        #endregion

        /// <summary>
        /// Creates an hourly group payroll category that is flagged as system. The item comes from
        /// GetNewItem and is returned without being saved; the caller decides whether to persist
        /// it.
        /// </summary>
        public ISAPIHourlyGroupPayrollCategory GetNewSystemHourlyGroupWages()
        {
            ISAPIHourlyGroupPayrollCategory i = this.GetNewItem();
            i.IsSystem = true;
            return i;
        }
    }
}
