using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase event line templates.
    /// </summary>
    public interface IPurchaseEventLineTemplateManager : IBusinessLineTemplateManager<ISAPIPurchaseEventLineTemplate>
    {
    }
}
