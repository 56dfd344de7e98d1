using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale event item lines.
    /// </summary>
    public interface ISaleEventItemLineManager : IBusinessLineManager<ISAPISaleEventItemLine>
    {
    }
}
