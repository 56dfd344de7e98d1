/*
 * Manager of business event line templates that also implements the non-generic line template
 * manager base.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IBusinessLineTemplateManager<TInterface> : IBusinessObjectManager<TInterface>, IBusinessLineTemplateManagerBase
        where TInterface : IBusinessEventLineTemplate
    {
    }
}
