/*
 * Reads the template id stored on one action record for template-based action repositories. The
 * constructor is protected, so instances exist only through subclasses.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using System.Linq;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Provides data access functionality for Actions.
    /// </summary>
    public class CreateFromTemplateActionRepository : ActionRepository<ISAPICreateFromTemplateAction>, ICreateFromTemplateActionRepository
    {
        #region **** Constructors and Destructors ****

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateFromTemplateActionRepository" /> class.
        /// </summary>
        /// <param name="profile">The application profile.</param>
        protected CreateFromTemplateActionRepository(IProductProfile profile)
            : base(profile)
        {
        }

        #endregion
        
        #region **** Methods ****

        public int GetTemplateIdById(IUnitOfWork uow, int id)
        {
            var table = uow.GetTable<Entities.Action>();
            // SingleOrDefault gives null when no row has this RecordID and throws when more than
            // one does, so the id is expected to be unique.
            var item = table.Where(i => i.RecordID == id).SingleOrDefault();

            // A null item makes this read throw a NullReferenceException. A row that does not
            // implement ICreateFromTemplateAction throws an InvalidCastException.
            return ((ICreateFromTemplateAction)item).TemplateId;
        }

        #endregion
    }
}
