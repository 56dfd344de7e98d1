/*
 * Returns an int template ID for a given ID through one read within a unit of work.
 */
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface ICreateFromTemplateActionRepository : IRepository<ISAPICreateFromTemplateAction>
    {
        int GetTemplateIdById(IUnitOfWork uow, int id);
    }
}
