using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    /// <summary>
    /// Manager of purchase event sub total lines.
    /// </summary>
    public interface IPurchaseEventSubTotalLineManager : IBusinessLineManager<ISAPIPurchaseEventSubTotalLine>
    {
    }
}
