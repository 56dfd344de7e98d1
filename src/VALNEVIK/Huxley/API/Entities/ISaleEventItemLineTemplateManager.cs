using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale event item line templates.
    /// </summary>
    public interface ISaleEventItemLineTemplateManager : IBusinessLineTemplateManager<ISAPISaleEventItemLineTemplate>
    {
    }
}
