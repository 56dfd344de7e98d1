/*
 * Declares a user manager that adds a lookup of one user by user name.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IUserManager : IBusinessObjectManager<ISAPIUser>
    {
        ISAPIUser GetUserByUserName(string userName);
    }
}
