using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase quote templates.
    /// </summary>
    public interface IPurchaseQuoteTemplateManager : IBusinessObjectManager<ISAPIPurchaseQuoteTemplate>
    {
    }
}
