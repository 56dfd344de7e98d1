using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase order header line templates.
    /// </summary>
    public interface IPurchaseOrderHeaderLineTemplateManager : IPurchaseOrderTemplateLineBaseManager<ISAPIPurchaseOrderHeaderLineTemplate>
    {
    }
}
