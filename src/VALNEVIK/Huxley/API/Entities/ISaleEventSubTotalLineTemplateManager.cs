using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale event sub total line templates.
    /// </summary>
    public interface ISaleEventSubTotalLineTemplateManager : IBusinessLineTemplateManager<ISAPISaleEventSubTotalLineTemplate>
    {
    }
}
