using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Security.Licensing;
using VALNEVIK.Huxley.API.Services.CompanyFile;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Core;

namespace VALNEVIK.Huxley.Example
{
    /// <summary>
    /// Stands in for the host's role service for a company file on this computer: the roles'
    /// entitlements are their RoleEntitlement rows, read through the library's data context (the
    /// library has no repository for them). An entitlement several roles hold is read only when
    /// each of them holds it read only.
    /// </summary>
    public class CompanyFileRoleService : IRoleService
    {
        private readonly ISAPICompanyFile _companyFile;

        public CompanyFileRoleService(ISAPICompanyFile companyFile)
        {
            if (companyFile == null) throw new ArgumentNullException("companyFile");
            _companyFile = companyFile;
        }

        public IEnumerable<IEntitlement> GetEntitlementsForRoles(IEnumerable<int> roleIds)
        {
            var ids = roleIds.ToList();
            using (var unitOfWork = _companyFile.GetNewUnitOfWork(true))
            {
                return unitOfWork.GetTable<RoleEntitlement>()
                    .Where(e => ids.Contains(e.RoleId))
                    .ToList()
                    .GroupBy(e => e.SystemEntitlement)
                    .Select(g => new Entitlement(g.Key, g.All(e => e.IsReadOnly)))
                    .ToList();
            }
        }
    }
}
