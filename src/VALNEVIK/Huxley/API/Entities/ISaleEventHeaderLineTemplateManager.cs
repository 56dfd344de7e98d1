using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale event header line templates.
    /// </summary>
    public interface ISaleEventHeaderLineTemplateManager : IBusinessLineTemplateManager<ISAPISaleEventHeaderLineTemplate>
    {
    }
}
