using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of one kind of purchase order template lines; T is the kind's interface.
    /// </summary>
    public interface IPurchaseOrderTemplateLineBaseManager<T> : IBusinessObjectManager<T>, IPurchaseOrderTemplateLineManagerBase
        where T : IBusinessObject
    {
    }
}
