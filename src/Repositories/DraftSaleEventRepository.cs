/*
 * Adds nothing to the base Repository for draft sale events; the protected constructor only passes
 * the profile through, so instances come from a derived type.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class DraftSaleEventRepository : Repository<ISAPIDraftSaleEvent>, IDraftSaleEventRepository
    {
        protected DraftSaleEventRepository(IProductProfile profile) : base(profile)
        {}
    }
}
