/*
 * Ties the unit of measure entity to the generic repository base through the product profile; it
 * adds no members of its own.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class UnitOfMeasureRepository : Repository<ISAPIUnitOfMeasure>, IUnitOfMeasureRepository
    {
        protected UnitOfMeasureRepository(IProductProfile profile) : base(profile)
        {

        }
    }
}
