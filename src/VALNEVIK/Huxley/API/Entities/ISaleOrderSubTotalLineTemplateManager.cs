using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale order sub total line templates.
    /// </summary>
    public interface ISaleOrderSubTotalLineTemplateManager : ISaleOrderTemplateLineBaseManager<ISAPISaleOrderSubTotalLineTemplate>
    {
    }
}
