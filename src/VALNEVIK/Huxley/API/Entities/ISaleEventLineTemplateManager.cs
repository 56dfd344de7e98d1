using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale event line templates.
    /// </summary>
    public interface ISaleEventLineTemplateManager : IBusinessLineTemplateManager<ISAPISaleEventLineTemplate>
    {
    }
}
