/*
 * Declares the queryable repository for item activity records. Records are found by item id and
 * year index, listed from a starting year, or listed for an item, and beginning balances are read
 * for an item from a given year.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IItemActivityRepository : IRepository<ISAPIItemActivity>, IRepositoryBase
        , IQueryableRepository<ISAPIItemActivity>
    {
        IItemActivity GetItemActivityByYearIndexAndItemId(IUnitOfWork uow, int itemId, short yearIndex);
        IEnumerable<IItemActivity> GetListOfFromYearOfItemActivities(IUnitOfWork uow, int itemId, int fromYear);
        /// <summary>
        /// Returns the beginning balance through two decimal out parameters, a total amount and a
        /// total quantity, instead of a return value.
        /// </summary>
        void GetItemBeginningBalance(IUnitOfWork uow, int itemId, int fromYear, out decimal totalBalanceAmount, out decimal totalBalanceQty);
        IEnumerable<IItemActivity> GetItemActivitiesByItemId(IUnitOfWork ds, int itemId);
    }
}
