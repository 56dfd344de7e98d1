using System.Collections.Generic;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Maps the fixed SystemRoleId values to the integer RoleId keys held in the store. Lookups in
    /// either direction return null when there is no match, and callers must handle that rather
    /// than assume every system role has a stored row. The pair-returning lookups are lazily
    /// evaluated, so enumerate them while the unit of work is still open.
    /// </summary>
    public interface IRoleRepository : IRepository<ISAPIRole>
    {
        /// <summary>
        /// Gets all the role Ids associated with the SystemRoleIds provided.
        /// </summary>
        /// <param name="uow">
        /// The unit of work in which to perform the operation.
        /// </param>
        /// <param name="systemRoleIds">
        /// A collection of SystemRoleIds for which to find RoleIds.
        /// </param>
        /// <returns>
        /// A lazy evaluated collection of pairs of values comprising
        /// the SystemRoleId with a value by which to correlate it
        /// with the RoleId found.
        /// </returns>
        IEnumerable<(SystemRoleId systemRoleId, int roleId)> GetRoleIdsBySystemRoleId(
            IUnitOfWork uow, IEnumerable<SystemRoleId> systemRoleIds);

        /// <summary>
        /// Gets all system roles and their associated Ids.
        /// </summary>
        /// <param name="uow">
        /// The unit of work in which to perform the operation.
        /// </param>
        /// <returns>
        /// A lazy evaluated collection of pairs of values comprising
        /// each system role value with their associated RoleId value.
        /// </returns>
        IEnumerable<(SystemRoleId systemRoleId, int roleId)> GetAllSystemRoleIds(IUnitOfWork uow);

        /// <summary>
        /// Get system role by role id.
        /// </summary>
        /// <param name="uow">Unit of Work in which to perform the operation.</param>
        /// <param name="roleId">Role ID provided.</param>
        /// <returns>
        /// A system role corresponding to the role id provided.
        /// </returns>
        SystemRoleId? GetSystemRoleIdByRoleId(IUnitOfWork uow, int roleId);

        /// <summary>
        /// Gets the role ID of the System Role
        /// </summary>
        /// <param name="uow">The unit of work in which to perform the operation.</param>
        /// <param name="systemRoleId">An <see cref="SystemRoleId" />.</param>
        /// <returns>The role ID of the corresponding System Role.</returns>
        int? GetRoleIdBySystemRole(IUnitOfWork uow, SystemRoleId systemRoleId);
    }
}
