/*
 * Extends the category repository with a lookup by string identifier and a count of categories
 * within a unit of work.
 */
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface ICategoryRepository : IRepository<ISAPICategory>
    {
        ISAPICategory GetCategoryByIdentifier(IUnitOfWork dataSession, string identifier);

        int GetCategoryCount(IUnitOfWork uow);
    }
}
