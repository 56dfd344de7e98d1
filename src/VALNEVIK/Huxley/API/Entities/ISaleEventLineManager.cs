using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale event lines.
    /// </summary>
    public interface ISaleEventLineManager : IBusinessLineManager<ISAPISaleEventLine>
    {
    }
}
