using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.API.Services.Accounting
{
    /// <summary>
    /// The host's service for the sales of a company file.
    /// </summary>
    public interface ISaleEventService : IBusinessObjectService<ISaleEvent>
    {
    }
}
