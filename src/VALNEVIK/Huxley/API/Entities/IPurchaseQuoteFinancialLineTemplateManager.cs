using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase quote financial line templates.
    /// </summary>
    public interface IPurchaseQuoteFinancialLineTemplateManager : IPurchaseQuoteTemplateLineBaseManager<ISAPIPurchaseQuoteFinancialLineTemplate>
    {
    }
}
