using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale event time billing lines.
    /// </summary>
    public interface ISaleEventTimeBillingLineManager : IBusinessLineManager<ISAPISaleEventTimeBillingLine>
    {
    }
}
