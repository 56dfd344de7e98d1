using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale event freight lines.
    /// </summary>
    public interface ISaleEventFreightLineManager : IBusinessLineManager<ISAPISaleEventFreightLine>
    {
    }
}
