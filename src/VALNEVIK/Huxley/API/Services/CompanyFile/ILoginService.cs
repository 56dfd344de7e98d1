using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.API.Services.CompanyFile
{
    /// <summary>
    /// Signs a user in to a company file. Each sign-in returns the new session, or throws when the
    /// credentials are refused. The overloads with an access token are the ones used when the file
    /// is reached through the online proxy; a null token uses the host's current sign-in.
    /// </summary>
    public interface ILoginService
    {
        ILoginSession Login(string userName, string password);
        ILoginSession Login(string userName, string password, string accessToken);

        /// <summary>Signs in the company file user linked to the given online account.</summary>
        ILoginSession LoginWithMydot(string myDotUserName);
        ILoginSession LoginWithMydot(string myDotUserName, string accessToken);

        /// <summary>Signs in a system user, which has no password.</summary>
        ILoginSession SystemLogin(string userName);
        ILoginSession SystemLogin(string userName, string accessToken);

        /// <summary>Signs in a third-party application user.</summary>
        ILoginSession TpaLogin(string userName, string password);
        ILoginSession TpaLogin(string userName, string password, string accessToken);
    }
}
