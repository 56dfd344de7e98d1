using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale quote line templates.
    /// </summary>
    public interface ISaleQuoteLineTemplateManager : ISaleQuoteTemplateLineBaseManager<ISAPISaleQuoteLineTemplate>
    {
    }
}
