/*
 * Serves price levels on top of the generic Repository base. Lookups by level index go through the
 * manager that the base supplies for a unit of work. New, unsaved price levels are built here as
 * PriceLevel objects.
 */
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.API.Configuration;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class PriceLevelRepository : Repository<ISAPIPriceLevel>, IPriceLevelRepository, IRepository<ISAPIPriceLevel>, IRepositoryBase
	{
        /// <summary>
        /// Because it is protected, only a subclass can create an instance. The profile is passed
        /// unchanged to the base.
        /// </summary>
        protected PriceLevelRepository(IProductProfile profile) : base(profile) { }

        /// <summary>
        /// Get a price level by the level index.
        /// </summary>
        public ISAPIPriceLevel GetPriceLevelByIndex(IUnitOfWork uow, int levelIndex)
        {
            // GetManager's result is cast to IPriceLevelManager. If it is some other type, the
            // cast throws InvalidCastException rather than yielding null.
            return ((IPriceLevelManager)GetManager(uow)).GetPriceLevelByIndex(levelIndex);
        }

        /// <summary>
        /// Sets only LevelIndex and does not involve any unit of work. It takes a short, while the
        /// lookup above takes an int.
        /// </summary>
        public ISAPIPriceLevel GetNewItem(short index)
        {
            return new PriceLevel
            {
                LevelIndex = index
            };
        }
	}
}
