using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Provides data access functionality for Actions.
    /// </summary>
    public class CreateSaleOrderFromTemplateActionRepository : ActionRepository<ISAPICreateSaleOrderFromTemplateAction>, ICreateSaleOrderFromTemplateActionRepository
    {
        #region **** Constructors and Destructors ****

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateSaleOrderFromTemplateActionRepository" /> class.
        /// </summary>
        /// <param name="profile">The application profile.</param>
        internal CreateSaleOrderFromTemplateActionRepository(IProductProfile profile)
            : base(profile)
        {
        }

        #endregion
    }
}
