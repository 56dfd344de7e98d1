/*
 * Component manager for ISAPIClaimableComponent tax transaction parts, built on
 * ITaxTransactionComponentManager with no own members.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    public interface ITaxTransactionClaimableComponentManager : ITaxTransactionComponentManager<ISAPIClaimableComponent>
    {
    }
}
