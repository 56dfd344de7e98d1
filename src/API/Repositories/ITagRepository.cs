using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	/// <summary>	Offers a repository for the SAPITag. </summary>
	public interface ITagRepository : IRepository<ISAPITag>
	{
		/// <summary>	Gets a tag by name. </summary>
		/// <param name="uow">	The UnitOfWork. </param>
		/// <param name="name">	The tag name. </param>
		/// <returns>	The tag with the given name. </returns>
		ISAPITag GetTagByName(IUnitOfWork uow, string name);

		/// <summary>	Gets a new tag. </summary>
		/// <param name="name">	The tag name. </param>
		/// <returns>	The new tag. </returns>
		ISAPITag GetNewItem(string name);
	}
}
