using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase event sub total line templates.
    /// </summary>
    public interface IPurchaseEventSubTotalLineTemplateManager : IBusinessLineTemplateManager<ISAPIPurchaseEventSubTotalLineTemplate>
    {
    }
}
