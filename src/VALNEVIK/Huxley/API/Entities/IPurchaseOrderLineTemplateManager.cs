using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase order line templates.
    /// </summary>
    public interface IPurchaseOrderLineTemplateManager : IPurchaseOrderTemplateLineBaseManager<ISAPIPurchaseOrderLineTemplate>
    {
    }
}
