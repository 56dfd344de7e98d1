using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
	/// Offers a repository for the User Audit.
    /// </summary>
	public interface IUserAuditRepository : IRepository<ISAPIUserAudit>
	{
		/// <summary>
		/// Returns the time the user last accessed the file, according to the audit records.
		/// </summary>
		DateTime GetLastAccessTime(IUnitOfWork uow, int userId);
    }
}
