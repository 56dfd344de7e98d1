using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// <b>Repository</b> for the <c>SystemWages</c> table.
    /// </summary>
    public class WagesGroupPayrollCategoryRepository : Repository<ISAPIWagesGroupPayrollCategory>, IWagesGroupPayrollCategoryRepository
    {
       #region Constructors
        /// <summary>
        /// This method is exposed only internally. External applications will create a 
        /// <b>ComponentFactory</b> object, set certain preferences in the object and then 
        /// call the <see cref="ComponentFactory.GetRepositoryInstance"/> method. 
        /// </summary>
        /// <param name="profile">Contains product data to be used by this repository,
        /// such as creator ID, is update allowed, etc.</param>
        internal WagesGroupPayrollCategoryRepository(IProductProfile profile) : base(profile) { }
        #endregion

        /// <summary>
        /// Creates a wages group payroll category that is flagged as system. The item comes from
        /// GetNewItem and is returned without being saved.
        /// </summary>
        public ISAPIWagesGroupPayrollCategory GetNewSystemWagesGroupWages()
        {
            ISAPIWagesGroupPayrollCategory i = this.GetNewItem();
            i.IsSystem = true;
            return i;
        }
    }
}
