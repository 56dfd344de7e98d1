using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of one kind of purchase quote template lines; T is the kind's interface.
    /// </summary>
    public interface IPurchaseQuoteTemplateLineBaseManager<T> : IBusinessObjectManager<T>, IPurchaseQuoteTemplateLineManagerBase
        where T : IBusinessObject
    {
    }
}
