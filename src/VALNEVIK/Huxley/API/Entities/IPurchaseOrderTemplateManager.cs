using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase order templates.
    /// </summary>
    public interface IPurchaseOrderTemplateManager : IBusinessObjectManager<ISAPIPurchaseOrderTemplate>
    {
    }
}
