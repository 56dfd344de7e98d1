using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase quote sub total line templates.
    /// </summary>
    public interface IPurchaseQuoteSubTotalLineTemplateManager : IPurchaseQuoteTemplateLineBaseManager<ISAPIPurchaseQuoteSubTotalLineTemplate>
    {
    }
}
