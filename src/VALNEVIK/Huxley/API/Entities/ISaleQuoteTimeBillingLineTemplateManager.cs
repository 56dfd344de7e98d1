using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale quote time billing line templates.
    /// </summary>
    public interface ISaleQuoteTimeBillingLineTemplateManager : ISaleQuoteTemplateLineBaseManager<ISAPISaleQuoteTimeBillingLineTemplate>
    {
    }
}
