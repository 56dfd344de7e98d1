/*
 * Binds the line template manager interface to its base class for general accounting event line
 * templates, adding only a constructor.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class GeneralAccountingEventLineTemplateManager : BusinessLineTemplateManager<ISAPIGeneralAccountingEventLineTemplate, GeneralAccountingEventLineTemplate>, IGeneralAccountingEventLineTemplateManager
    {
        public GeneralAccountingEventLineTemplateManager(IUnitOfWork dc)
            : base(dc)
        { }
    }
}
