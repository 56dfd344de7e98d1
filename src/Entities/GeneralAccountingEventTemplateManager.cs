/*
 * Binds the event template manager interface to its base class for general accounting event
 * templates, with only a constructor.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class GeneralAccountingEventTemplateManager : BusinessEventTemplateManager<ISAPIGeneralAccountingEventTemplate, GeneralAccountingEventTemplate>, IGeneralAccountingEventTemplateManager
    {
        public GeneralAccountingEventTemplateManager(IUnitOfWork dc)
            : base(dc)
        { }
    }
}
