using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase order sub total line templates.
    /// </summary>
    public interface IPurchaseOrderSubTotalLineTemplateManager : IPurchaseOrderTemplateLineBaseManager<ISAPIPurchaseOrderSubTotalLineTemplate>
    {
    }
}
