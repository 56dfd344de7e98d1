/*
 * Repository for per-user data that builds new items directly instead of through a factory.
 * Inserts and deletes go straight to the UserData table through its IEFCoreTable interface.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Extensions;
using VALNEVIK.Huxley.DataAccessLayer.Data;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class UserDataRepository : Repository<ISAPIUserData>, IUserDataRepository
	{
        internal UserDataRepository(IProductProfile profile) : base(profile)
        {

		}
		public override ISAPIUserData GetNewItem()
		{
			return new UserData();
		}

		public override void Insert(IUnitOfWork uow, ISAPIUserData aggregate)
		{
			((IEFCoreTable)GetUserDataTable(uow)).InsertOnSubmit(aggregate);
		}

		public override void Delete(IUnitOfWork uow, ISAPIUserData aggregate)
		{
			((IEFCoreTable)GetUserDataTable(uow)).DeleteOnSubmit(aggregate);
		}

		public ISAPIUserData GetByUserId(IUnitOfWork uow, int userId)
		{
			// SingleOrDefault returns null when the user has no row and throws
			// InvalidOperationException if the user has more than one, so at most one row per user
			// is assumed.
			return GetUserDataTable(uow).SingleOrDefault(x => x.UserId == userId);
		}

		private static IEFCoreDataSource<UserData> GetUserDataTable(IUnitOfWork uow)
		{
			return uow.GetTable<UserData>();
		}
	}
}
