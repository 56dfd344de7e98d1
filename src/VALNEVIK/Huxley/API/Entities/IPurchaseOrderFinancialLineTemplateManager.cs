using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase order financial line templates.
    /// </summary>
    public interface IPurchaseOrderFinancialLineTemplateManager : IPurchaseOrderTemplateLineBaseManager<ISAPIPurchaseOrderFinancialLineTemplate>
    {
    }
}
