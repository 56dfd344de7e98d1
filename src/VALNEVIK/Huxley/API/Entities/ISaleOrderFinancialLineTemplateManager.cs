using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale order financial line templates.
    /// </summary>
    public interface ISaleOrderFinancialLineTemplateManager : ISaleOrderTemplateLineBaseManager<ISAPISaleOrderFinancialLineTemplate>
    {
    }
}
