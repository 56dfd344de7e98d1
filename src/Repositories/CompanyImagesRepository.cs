/*
 * Returns company image rows from the unit of work's table, either all of them or those matching a
 * caller's predicate.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Linq;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class CompanyImagesRepository : Repository<ISAPICompanyImages>, ICompanyImagesRepository
    {
        public CompanyImagesRepository(IProductProfile profile) : base (profile)
        {}

        public IEnumerable<ISAPICompanyImages> GetCompanyImages (IUnitOfWork uow, Expression<Func<ISAPICompanyImages, bool>> qryPredicate)
        {
            // The predicate is composed onto the table query and returned without materializing,
            // so it runs when the caller enumerates.
            return uow.GetTable<CompanyImages>(false).Where(qryPredicate);
        }

        public IEnumerable<ISAPICompanyImages> GetCompanyImages (IUnitOfWork uow)
        {
            // The whole table is returned unfiltered and deferred.
            return uow.GetTable<CompanyImages>(false);
        }
    }
}
