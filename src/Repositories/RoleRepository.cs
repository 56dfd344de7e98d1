/*
 * Maps between SystemRoleId enum values and role record IDs by querying the Role table of the
 * given unit of work directly. The two list methods filter in the database query to system roles
 * with a SystemRoleEnum set. They then switch to in-memory enumeration to build the tuples, and
 * they return deferred sequences, so the query runs only when the caller enumerates.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class RoleRepository : Repository<ISAPIRole>, IRoleRepository
    {
        internal RoleRepository(IProductProfile profile)
            : base(profile)
        {
        }

        public IEnumerable<(SystemRoleId systemRoleId, int roleId)> GetRoleIdsBySystemRoleId(IUnitOfWork uow, IEnumerable<SystemRoleId> systemRoleIds)
        {
            // A null list gives an empty sequence instead of an exception; an empty list simply
            // matches no rows.
            if (systemRoleIds == null)
                return Enumerable.Empty<(SystemRoleId systemRoleId, int roleId)>();

            // Turns the enum values into their underlying ints so that Contains can compare them
            // with the int SystemRoleEnum column inside the query.
            var roleIdValues = systemRoleIds.Cast<int>().ToList();

            // AsEnumerable ends the database part of the query, so the tuples are built in memory
            // from the projected anonymous rows.
            var roleIdAndSystemRoleTypeIds = uow.GetTable<Role>()
                                            .Where(r => r.IsSystem && r.SystemRoleEnum.HasValue && roleIdValues.Contains(r.SystemRoleEnum.Value))
                                            .Select(r => new { RoleId = r.RecordID, SystemRoleTypeId = r.SystemRoleId.Value })
                                            .AsEnumerable()
                                            .Select(x => (x.SystemRoleTypeId, x.RoleId));
            return roleIdAndSystemRoleTypeIds;
        }

        public IEnumerable<(SystemRoleId systemRoleId, int roleId)> GetAllSystemRoleIds(IUnitOfWork uow)
        {
            var roleIdAndSystemRoleTypeIds = uow.GetTable<Role>()
                                            .Where(r => r.IsSystem && r.SystemRoleEnum.HasValue)
                                            .Select(r => new { RoleId = r.RecordID, SystemRoleTypeId = r.SystemRoleId.Value })
                                            .AsEnumerable()
                                            .Select(x => (x.SystemRoleTypeId, x.RoleId));
            return roleIdAndSystemRoleTypeIds;
        }

        public SystemRoleId? GetSystemRoleIdByRoleId(IUnitOfWork uow, int roleId)
        {
            // Returns null both when no role has this ID and when the matching role has no
            // SystemRoleEnum.
            return uow.GetTable<Role>()
                       .Where(r => r.RecordID == roleId)
                       .Select(r => (SystemRoleId?)r.SystemRoleEnum)
                       .FirstOrDefault();
        }

        public int? GetRoleIdBySystemRole(IUnitOfWork uow, SystemRoleId systemRoleId)
        {
            // Unlike GetRoleIdsBySystemRoleId, this does not require IsSystem. If several roles
            // share the enum value, the first one the query returns wins, and null means none
            // match.
            return uow.GetTable<Role>()
                .Where(r => r.SystemRoleEnum == (int)systemRoleId)
                .Select(r => (int?)r.RecordID)
                .FirstOrDefault();
        }
    }
}
