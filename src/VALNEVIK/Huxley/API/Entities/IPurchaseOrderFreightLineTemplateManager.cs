using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase order freight line templates.
    /// </summary>
    public interface IPurchaseOrderFreightLineTemplateManager : IPurchaseOrderTemplateLineBaseManager<ISAPIPurchaseOrderFreightLineTemplate>
    {
    }
}
