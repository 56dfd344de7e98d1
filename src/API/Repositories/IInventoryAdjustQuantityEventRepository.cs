/*
 * Declares the repository for inventory quantity-adjustment events, adding only a factory for new
 * event lines.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	public interface IInventoryAdjustQuantityEventRepository : IRepository<ISAPIInventoryAdjustQuantityEvent>, IRepositoryBase
	{
		ISAPIInventoryAdjustQuantityEventLine GetNewLine();
	}
}
