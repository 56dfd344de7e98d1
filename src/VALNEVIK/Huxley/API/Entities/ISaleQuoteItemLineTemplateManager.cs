using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale quote item line templates.
    /// </summary>
    public interface ISaleQuoteItemLineTemplateManager : ISaleQuoteTemplateLineBaseManager<ISAPISaleQuoteItemLineTemplate>
    {
    }
}
