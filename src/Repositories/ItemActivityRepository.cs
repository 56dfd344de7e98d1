using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Class ItemActivityRepository.
    /// </summary>
    public class ItemActivityRepository : Repository<ISAPIItemActivity>, IItemActivityRepository
    {
        private readonly IItemActivityFactory _itemActivityFactory;
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemActivityRepository"/> class.
        /// </summary>
        /// <param name="profile">The profile.</param>
        protected ItemActivityRepository(VALNEVIK.Huxley.API.Configuration.IProductProfile profile) : base(profile)
        {
            // The factory is resolved once at construction and cast to the item-activity factory
            // interface.
            _itemActivityFactory = (IItemActivityFactory)GetFactory();
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <param name="ds">IUnitOfWork.</param>
        /// <param name="query">The query.</param>
        /// <returns>IEnumerable&lt;ISAPIItemActivity&gt;.</returns>
        public IEnumerable<ISAPIItemActivity> GetItems(IUnitOfWork ds, IExecutableQuery<ISAPIItemActivity> query)
        {
            return query.DoQuery(GetAllItems(ds));
        }

        /// <summary>
        /// Method for get Item activity base on yesr index and item code
        /// </summary>
        /// <param name="uow">Ignore</param>
        /// <param name="itemId">item record id</param>
        /// <param name="yearIndex">year index</param>
        /// <returns>item activity</returns>
        public IItemActivity GetItemActivityByYearIndexAndItemId(IUnitOfWork uow, int itemId, short yearIndex)
        {
            // This returns null when the item has no activity in that year.
            return uow.GetTable<ItemActivity>(false).Where(i => i.ItemId == itemId && i.YearIndex == yearIndex).FirstOrDefault();
        }

        /// <summary>
        /// Method for getting list item activities with item id;
        /// </summary>
        public IEnumerable<IItemActivity> GetItemActivitiesByItemId(IUnitOfWork uow, int itemId)
        {
            var results = uow.GetTable<ItemActivity>(false).Where(ia => ia.ItemId == itemId).ToArray();
            return results;
        }

        /// <summary>
        /// Method for getting list of item activity with year index greater than the specified year index
        /// </summary>
        /// <param name="fromYear">from Year Index</param>
        public IEnumerable<IItemActivity> GetListOfFromYearOfItemActivities(IUnitOfWork uow, int itemId, int fromYear)
        {
            // The YearIndex comparison is strict, so the fromYear row itself is left out. Results
            // come in ascending year order.
            var itemActivities = from ia in uow.GetTable<ItemActivity>(false)
                                 where ia.ItemId == itemId && ia.YearIndex > fromYear
                                 orderby ia.YearIndex
                                 select ia;
            return itemActivities.ToArray();
        }

        /// <summary>
        /// Method for getting beginning balance from year less than year index in item activity
        /// </summary>
        public void GetItemBeginningBalance(IUnitOfWork uow, int itemId, int fromYear, out decimal totalBalanceAmount, out decimal totalBalanceQty)
        {
            // These default to zero so the out values are set even when the item has no earlier
            // year.
            totalBalanceAmount = 0;
            totalBalanceQty = 0;
            // Only the latest year before fromYear is read, because its closing figures already
            // carry everything before it forward.
            var itempreviousactivity = (from ia in uow.GetTable<ItemActivity>(false)
                                        where ia.ItemId == itemId && ia.YearIndex < fromYear
                                        orderby ia.YearIndex descending
                                        select ia).FirstOrDefault();
            if (itempreviousactivity != null)
            {
                // The closing value is that year's opening balance plus its movement. For example,
                // a Balance of 100 and a TotalAmount of 40 open fromYear at 140.
                totalBalanceAmount = itempreviousactivity.Balance + itempreviousactivity.TotalAmount;
                totalBalanceQty = itempreviousactivity.QtyBalance + itempreviousactivity.TotalQuantity;
            }
        }
    }
}
