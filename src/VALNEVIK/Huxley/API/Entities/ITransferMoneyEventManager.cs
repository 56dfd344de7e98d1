using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of transfer money events.
    /// </summary>
    public interface ITransferMoneyEventManager : IBusinessEventManager<ISAPITransferMoneyEvent>
    {
    }
}
