using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale order time billing line templates.
    /// </summary>
    public interface ISaleOrderTimeBillingLineTemplateManager : ISaleOrderTemplateLineBaseManager<ISAPISaleOrderTimeBillingLineTemplate>
    {
    }
}
