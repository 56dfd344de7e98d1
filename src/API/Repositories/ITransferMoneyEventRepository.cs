using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.Events;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	/// <summary>
	/// Repository for transfer money events.
	/// </summary>
	public interface ITransferMoneyEventRepository : IRepository<ISAPITransferMoneyEvent>
	{
		/// <summary>
		/// Creates a new transfer money event from the given template.
		/// </summary>
		ISAPITransferMoneyEvent GetNewItem(ITransferMoneyEventTemplate template);

		/// <summary>
		/// Counts the ISAPITransferMoneyEvent items that reference this Category ID.
		/// </summary>
		/// <param name="ds">Current unit of work (without the ISAPITransferMoneyEvent in the query)</param>
		/// <param name="categoryId">The category id to check</param>
		/// <returns>The number of items referenced by this category</returns>
		int ItemCountReferencedByCategory(IUnitOfWork ds, int categoryId);

		/// <summary>
		/// Gets all ISAPITransferMoneyEvent that has reference to this Category ID.
		/// </summary>
		/// <param name="ds">Current unit of work (without the ISAPITransferMoneyEvent in the query)</param>
		/// <param name="categoryId">The category id to check</param>
		/// <returns></returns>
		IEnumerable<ISAPITransferMoneyEvent> GetItemsByCategoryId(IUnitOfWork ds, int categoryId);
	}
}
