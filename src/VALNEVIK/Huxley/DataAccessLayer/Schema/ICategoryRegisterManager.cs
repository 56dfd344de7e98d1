/*
 * Business object manager for ISAPICategoryRegister entities, adding no members of its own.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.DataAccessLayer.Schema
{
    public interface ICategoryRegisterManager : IBusinessObjectManager<ISAPICategoryRegister>
    {
    }
}
