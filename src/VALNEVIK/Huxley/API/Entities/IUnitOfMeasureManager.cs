using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of units of measure.
    /// </summary>
    public interface IUnitOfMeasureManager : IBusinessObjectManager<ISAPIUnitOfMeasure>
    {
    }
}
