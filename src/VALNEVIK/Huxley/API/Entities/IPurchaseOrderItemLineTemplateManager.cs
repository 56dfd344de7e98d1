using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase order item line templates.
    /// </summary>
    public interface IPurchaseOrderItemLineTemplateManager : IPurchaseOrderTemplateLineBaseManager<ISAPIPurchaseOrderItemLineTemplate>
    {
    }
}
