using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase quote line templates.
    /// </summary>
    public interface IPurchaseQuoteLineTemplateManager : IPurchaseQuoteTemplateLineBaseManager<ISAPIPurchaseQuoteLineTemplate>
    {
    }
}
