using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale quote header line templates.
    /// </summary>
    public interface ISaleQuoteHeaderLineTemplateManager : ISaleQuoteTemplateLineBaseManager<ISAPISaleQuoteHeaderLineTemplate>
    {
    }
}
