using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Company Repository
    /// </summary>
    public class CompanyRepository : Repository<ISAPICompany>, ICompanyRepository
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="CompanyRepository"/> class.
        /// </summary>
        /// <param name="profile">The profile.</param>
        protected CompanyRepository(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// Gets the new item.
        /// </summary>
        /// <returns>Gets a new CompanyInfo</returns>
        public override ISAPICompany GetNewItem()
        {
            // Returns a fresh, unsaved CompanyInfo directly rather than going through a factory.
            return new CompanyInfo();

        }




    }
}
