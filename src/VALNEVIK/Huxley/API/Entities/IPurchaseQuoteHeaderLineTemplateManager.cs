using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase quote header line templates.
    /// </summary>
    public interface IPurchaseQuoteHeaderLineTemplateManager : IPurchaseQuoteTemplateLineBaseManager<ISAPIPurchaseQuoteHeaderLineTemplate>
    {
    }
}
