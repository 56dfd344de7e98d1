using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of one kind of sale order template lines; T is the kind's interface.
    /// </summary>
    public interface ISaleOrderTemplateLineBaseManager<T> : IBusinessObjectManager<T>, ISaleOrderTemplateLineManagerBase
        where T : IBusinessObject
    {
    }
}
