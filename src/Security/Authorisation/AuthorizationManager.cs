using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Security.Authorisation
{
    /// <summary>
    /// The authorisation manager a company file hands to its services.
    /// </summary>
    public class AuthorizationManager : IAuthorizationManager
    {
    }
}
