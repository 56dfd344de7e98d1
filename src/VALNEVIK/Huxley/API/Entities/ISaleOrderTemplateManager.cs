using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale order templates.
    /// </summary>
    public interface ISaleOrderTemplateManager : IBusinessObjectManager<ISAPISaleOrderTemplate>
    {
    }
}
