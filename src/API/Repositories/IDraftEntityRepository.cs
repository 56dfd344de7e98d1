/*
 * Adds to the generic draft-entity repository one query that returns drafts filtered by a
 * DraftEntityFilterDto inside the caller's unit of work.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    using System.Collections.Generic;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.API.ValueObjects;
    using VALNEVIK.Huxley.Services.API.Entities;

    public interface IDraftEntityRepository:IRepository<ISAPIDraftEntity>
    {
        IList<ISAPIDraftEntity> GetItems(IUnitOfWork uow, DraftEntityFilterDto filters);
    }
}
