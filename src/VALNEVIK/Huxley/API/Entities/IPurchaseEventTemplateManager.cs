using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase event templates.
    /// </summary>
    public interface IPurchaseEventTemplateManager : IBusinessEventTemplateManager<ISAPIPurchaseEventTemplate>
    {
    }
}
