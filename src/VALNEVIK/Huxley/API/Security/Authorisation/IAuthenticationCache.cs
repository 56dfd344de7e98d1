namespace VALNEVIK.Huxley.API.Security.Authorisation
{
    /// <summary>
    /// Remembers successful sign-ins to company files so that they are not checked again.
    /// </summary>
    public interface IAuthenticationCache
    {
        void Add(string key, string userName);
        bool Contains(string key, string userName);

        /// <summary>Forgets every cached sign-in (e.g. on log out).</summary>
        void ClearCompanyFileCache();
    }
}
