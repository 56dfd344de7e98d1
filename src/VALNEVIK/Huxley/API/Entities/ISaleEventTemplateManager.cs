using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale event templates.
    /// </summary>
    public interface ISaleEventTemplateManager : IBusinessEventTemplateManager<ISAPISaleEventTemplate>
    {
    }
}
