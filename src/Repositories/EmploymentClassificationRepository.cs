using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Provides data access functionality for employment classification.
    /// </summary>
    public class EmploymentClassificationRepository : Repository<ISAPIEmploymentClassification>, IEmploymentClassificationRepository
    {
        #region **** Constructors and Destructors ****

        /// <summary>
        /// Initializes a new instance of the <see cref="EmploymentClassificationRepository"/> class.
        /// </summary>
        /// <param name="profile">The application profile.</param>
        internal EmploymentClassificationRepository(IProductProfile profile)
            : base(profile)
        {
        }

        #endregion

        #region **** Methods ****

        /// <summary>
        /// Gets the employment classification by the employee's classification name.
        /// </summary>
        public IEmploymentClassification GetEmploymentClassificationByName(IDataSession dataSession, string classificationName)
        {
            var peerSession = dataSession as IUnitOfWork;
            // This matches on the description only. The first match is returned if names repeat,
            // and null if there is none.
            return peerSession.GetTable<EmploymentClassification>().FirstOrDefault(
                ec => ec.Description.Equals(classificationName));
        }

        #endregion
    }
}
