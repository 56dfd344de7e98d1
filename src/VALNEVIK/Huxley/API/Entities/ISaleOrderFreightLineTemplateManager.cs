using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale order freight line templates.
    /// </summary>
    public interface ISaleOrderFreightLineTemplateManager : ISaleOrderTemplateLineBaseManager<ISAPISaleOrderFreightLineTemplate>
    {
    }
}
