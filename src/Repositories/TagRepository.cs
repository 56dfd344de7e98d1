/*
 * Creates tag items by name, and looks up existing tags by name through the tag manager obtained
 * for the unit of work.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class TagRepository : Repository<ISAPITag>, ITagRepository
	{
		protected TagRepository(IProductProfile profile) : base(profile)
		{
		}

		public ISAPITag GetNewItem(string name)
		{
			// Only Name is set, and the new tag is not added to any unit of work here.
			return new Tag { Name = name };
		}

        public ISAPITag GetTagByName(IUnitOfWork uow, string name)
        {
            return ((ITagManager)GetManager(uow)).GetTagByName(name);
        }
	}
}
