using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale quote sub total line templates.
    /// </summary>
    public interface ISaleQuoteSubTotalLineTemplateManager : ISaleQuoteTemplateLineBaseManager<ISAPISaleQuoteSubTotalLineTemplate>
    {
    }
}
