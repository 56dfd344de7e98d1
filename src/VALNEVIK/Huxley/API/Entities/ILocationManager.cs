/*
 * Declares a location manager that adds a lookup of one location by identifier string.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ILocationManager : IBusinessObjectManager<ISAPILocation>
    {
        ISAPILocation GetLocationByIdentifier(string locationId);
    }
}
