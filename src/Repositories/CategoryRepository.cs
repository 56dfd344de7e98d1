using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Category repository
    /// </summary>
    public class CategoryRepository : Repository<ISAPICategory>, ICategoryRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryRepository"/> class.
        /// </summary>
        /// <param name="profile">The profile.</param>
        internal CategoryRepository(IProductProfile profile)
            : base(profile)
        {
        }
        /// <summary>
        /// Gets the category by identifier.
        /// </summary>
        /// <param name="dataSession">The data session.</param>
        /// <param name="identifier">The identifier.</param>
        /// <returns></returns>
        public ISAPICategory GetCategoryByIdentifier(IUnitOfWork dataSession, string identifier)
        {
            // The identifier is passed to the manager as a category number.
            return ((ICategoryManager) GetManager(dataSession)).GetCategoryByNumber(identifier);

        }

        /// <summary>
        /// Get the category count
        /// </summary>
        /// <param name="uow"></param>
        /// <returns></returns>
        public int GetCategoryCount(IUnitOfWork uow)
        {
            // Counts every category row in the table with no filter applied.
            return uow.GetTable<Category>(false).Count();
        }
    }
}
