using Microsoft.EntityFrameworkCore;
using VALNEVIK.Huxley.BusinessLayer.Helpers;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.VersionIndependent.Utilities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Adds no members; querying and saving FormTemplateSettings is done by the generic base
    /// manager through the given unit of work.
    /// </summary>
    public class FormTemplateSettingsManager : BusinessObjectManager<ISAPIFormTemplateSettings, FormTemplateSettings>, IFormTemplateSettingsManager
    {
        /// <summary>
        /// Constructor that sets UOW for use in the business object manager
        /// </summary>
        /// <param name="uow"></param>
        public FormTemplateSettingsManager(IUnitOfWork uow)
            : base(uow)
        {
        }
    }
 
}
