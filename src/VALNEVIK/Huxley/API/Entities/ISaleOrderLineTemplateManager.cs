using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale order line templates.
    /// </summary>
    public interface ISaleOrderLineTemplateManager : ISaleOrderTemplateLineBaseManager<ISAPISaleOrderLineTemplate>
    {
    }
}
