using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.OrderQuotes;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale order freight lines.
    /// </summary>
    public interface ISaleOrderFreightLineManager : IBusinessObjectManager<ISAPISaleOrderFreightLine>
    {
    }
}
