using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale order item line templates.
    /// </summary>
    public interface ISaleOrderItemLineTemplateManager : ISaleOrderTemplateLineBaseManager<ISAPISaleOrderItemLineTemplate>
    {
    }
}
