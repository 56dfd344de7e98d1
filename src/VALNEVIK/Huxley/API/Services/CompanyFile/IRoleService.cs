using System.Collections.Generic;
using VALNEVIK.Huxley.API.Security.Licensing;

namespace VALNEVIK.Huxley.API.Services.CompanyFile
{
    /// <summary>
    /// The roles of the company file's users.
    /// </summary>
    public interface IRoleService
    {
        /// <summary>Everything the given roles together allow.</summary>
        IEnumerable<IEntitlement> GetEntitlementsForRoles(IEnumerable<int> roleIds);
    }
}
