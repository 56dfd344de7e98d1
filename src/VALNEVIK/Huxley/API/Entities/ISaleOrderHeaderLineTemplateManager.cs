using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale order header line templates.
    /// </summary>
    public interface ISaleOrderHeaderLineTemplateManager : ISaleOrderTemplateLineBaseManager<ISAPISaleOrderHeaderLineTemplate>
    {
    }
}
