using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale event header lines.
    /// </summary>
    public interface ISaleEventHeaderLineManager : IBusinessLineManager<ISAPISaleEventHeaderLine>
    {
    }
}
