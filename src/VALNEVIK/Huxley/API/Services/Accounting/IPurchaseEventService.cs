using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.API.Services.Accounting
{
    /// <summary>
    /// The host's service for the purchases of a company file.
    /// </summary>
    public interface IPurchaseEventService : IBusinessObjectService<IPurchaseEvent>
    {
    }
}
