using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase quote freight line templates.
    /// </summary>
    public interface IPurchaseQuoteFreightLineTemplateManager : IPurchaseQuoteTemplateLineBaseManager<ISAPIPurchaseQuoteFreightLineTemplate>
    {
    }
}
