using System;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.API.Services.CompanyFile
{
    /// <summary>
    /// The sessions and account links of the company file's users.
    /// </summary>
    public interface IUserService
    {
        /// <summary>The open session with this id, or null when it has ended.</summary>
        ILoginSession GetLoginSession(Guid sessionId, string userName);

        void Logout(Guid sessionId, string userName);

        /// <summary>Links the company file user to an online account name.</summary>
        void LinkMydotUser(string userName, string mydotUsername);
    }
}
