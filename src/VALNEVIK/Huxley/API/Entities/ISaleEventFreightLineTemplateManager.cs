using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale event freight line templates.
    /// </summary>
    public interface ISaleEventFreightLineTemplateManager : IBusinessLineTemplateManager<ISAPISaleEventFreightLineTemplate>
    {
    }
}
