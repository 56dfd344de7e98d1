using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale quote templates.
    /// </summary>
    public interface ISaleQuoteTemplateManager : IBusinessObjectManager<ISAPISaleQuoteTemplate>
    {
    }
}
