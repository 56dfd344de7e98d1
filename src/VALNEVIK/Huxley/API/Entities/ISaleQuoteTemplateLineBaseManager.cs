using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of one kind of sale quote template lines; T is the kind's interface.
    /// </summary>
    public interface ISaleQuoteTemplateLineBaseManager<T> : IBusinessObjectManager<T>, ISaleQuoteTemplateLineManagerBase
        where T : IBusinessObject
    {
    }
}
