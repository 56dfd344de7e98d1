using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale event time billing line templates.
    /// </summary>
    public interface ISaleEventTimeBillingLineTemplateManager : IBusinessLineTemplateManager<ISAPISaleEventTimeBillingLineTemplate>
    {
    }
}
