/*
 * A business object manager contract typed to ISAPILicence, with no members of its own.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ILicenceManager : IBusinessObjectManager<ISAPILicence>
    {
    }
}
