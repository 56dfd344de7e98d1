using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale quote financial line templates.
    /// </summary>
    public interface ISaleQuoteFinancialLineTemplateManager : ISaleQuoteTemplateLineBaseManager<ISAPISaleQuoteFinancialLineTemplate>
    {
    }
}
