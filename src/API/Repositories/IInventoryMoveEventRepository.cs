/*
 * Declares the repository for inventory move events, with a line factory and an inventoried-item
 * check that returns an int.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	public interface IInventoryMoveEventRepository : IRepository<ISAPIInventoryMoveEvent>, IRepositoryBase
	{
		ISAPIInventoryMoveEventLine GetNewLine();
        int HasInventoriedItem(BusinessLayer.Core.IUnitOfWork uow);
    }
}
