/*
 * Repository for audit history records that adds nothing to its generic base; because the
 * constructor is protected, outside code cannot create it directly.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Extensions;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class AuditHistoryRepository : Repository<ISAPIAuditHistory>, IAuditHistoryRepository
    {
        protected AuditHistoryRepository(IProductProfile profile)
            : base(profile) { }
    }
}
