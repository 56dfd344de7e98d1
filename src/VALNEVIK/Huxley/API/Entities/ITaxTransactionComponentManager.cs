using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of one kind of tax transaction components; T is the kind's interface.
    /// </summary>
    public interface ITaxTransactionComponentManager<T> : IBusinessObjectManager<T>, ITaxTransactionComponentManagerBase
        where T : IBusinessObject
    {
    }
}
