using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale event sub total lines.
    /// </summary>
    public interface ISaleEventSubTotalLineManager : IBusinessLineManager<ISAPISaleEventSubTotalLine>
    {
    }
}
