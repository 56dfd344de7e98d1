using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    /// <summary>
    /// Manager of purchase event item lines.
    /// </summary>
    public interface IPurchaseEventItemLineManager : IBusinessLineManager<ISAPIPurchaseEventItemLine>
    {
    }
}
