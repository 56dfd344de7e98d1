using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase event item line templates.
    /// </summary>
    public interface IPurchaseEventItemLineTemplateManager : IBusinessLineTemplateManager<ISAPIPurchaseEventItemLineTemplate>
    {
    }
}
