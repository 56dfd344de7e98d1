/*
 * Adds a lookup of one price level by its integer index to the generic manager.
 */
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    public interface IPriceLevelManager : IBusinessObjectManager<ISAPIPriceLevel> 
    {
        ISAPIPriceLevel GetPriceLevelByIndex(int levelIndex);
    }
}
