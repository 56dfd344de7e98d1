using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale quote freight line templates.
    /// </summary>
    public interface ISaleQuoteFreightLineTemplateManager : ISaleQuoteTemplateLineBaseManager<ISAPISaleQuoteFreightLineTemplate>
    {
    }
}
