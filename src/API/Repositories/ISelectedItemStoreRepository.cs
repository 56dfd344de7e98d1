using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	/// <summary>
	/// Offers data access to SAPISavedSelectedItem object. 
	/// </summary>
	
	public interface ISelectedItemStoreRepository : IRepository<ISAPISavedSelectedItem>
	{
		/// <summary>
		/// Inserts the whole list of saved selected items within the given unit of work.
		/// </summary>
		void Insert(IUnitOfWork uow, IList<ISAPISavedSelectedItem> aggregate);
		/// <summary>
		/// Deletes each saved selected item in the list within the given unit of work.
		/// </summary>
		void DeleteSelectedItem(IUnitOfWork uow, IList<ISAPISavedSelectedItem> aggregate);

		/// <summary>
		/// Return list of the specified SAPISavedSelectedItem objects
		/// </summary>
		/// <param name="uow">current UoW</param>
		/// <param name="name">list member to return</param>
		/// <returns>list of the specified objects</returns>
		IEnumerable<ISAPISavedSelectedItem> GetSelectedItems(IUnitOfWork uow, string name);
	}
}
