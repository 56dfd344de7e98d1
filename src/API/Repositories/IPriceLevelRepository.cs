using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Repository for price levels, which are addressed by a numeric level index rather than by
    /// record id.
    /// </summary>
    public interface IPriceLevelRepository : IRepository<ISAPIPriceLevel>
    {
        /// <summary>
        /// Gets the price level with the given index.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="levelIndex">The level index.</param>
        /// <returns>The price level with the given index.</returns>
        ISAPIPriceLevel GetPriceLevelByIndex(IUnitOfWork uow, int levelIndex);

        /// <summary>
        /// The index is a short here, while GetPriceLevelByIndex takes an int. A caller moving
        /// between the two methods must make sure the value fits the short range, -32768 to 32767.
        /// </summary>
        ISAPIPriceLevel GetNewItem(short index);
    }
}
