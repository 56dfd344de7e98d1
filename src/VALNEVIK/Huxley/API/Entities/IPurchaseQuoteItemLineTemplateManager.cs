using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase quote item line templates.
    /// </summary>
    public interface IPurchaseQuoteItemLineTemplateManager : IPurchaseQuoteTemplateLineBaseManager<ISAPIPurchaseQuoteItemLineTemplate>
    {
    }
}
