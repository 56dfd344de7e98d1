/*
 * Declares the password operations for a user. Each one runs inside a unit of work that the caller
 * supplies.
 */
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.API.Security.UserSecurity
{
    public interface IUserSecurityManager
    {
        void CreatePassword(IUnitOfWork uow, string password);

        bool AuthenticateUser(IUnitOfWork uow, string password);

        void ChangePassword(IUnitOfWork uow, string newPassword);

        /// <summary>
        /// Unlike the void overload above, this one also takes the old password and returns a bool.
        /// </summary>
        bool ChangePassword(IUnitOfWork uow, string oldPassword, string newPassword);

        void DeletePassword(IUnitOfWork uow);
    }
}
