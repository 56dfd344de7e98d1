/*
 * Repository for user audit records, reporting the latest time a user was recorded.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;


namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class UserAuditRepository : Repository<ISAPIUserAudit>, IUserAuditRepository
	{
		protected UserAuditRepository(IProductProfile profile) : base(profile)
		{
		}

		public DateTime GetLastAccessTime(IUnitOfWork uow, int userId)
		{
			var audit = uow.GetTable<UserAudit>().Where(ua => ua.UserId == userId).OrderByDescending(ua => ua.DateOccurred).FirstOrDefault();
			// A user with no audit rows yields default DateTime (DateTime.MinValue) rather than
			// null.
			if (audit == null)
				return new DateTime();
			return audit.DateOccurred;
		}
	}
}
