/*
 * Reads company images either all at once or filtered by a predicate expression, which as an
 * expression tree an implementation can translate into a query.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface ICompanyImagesRepository : IRepository<ISAPICompanyImages>
    {
        IEnumerable<ISAPICompanyImages> GetCompanyImages(IUnitOfWork uow, Expression<Func<ISAPICompanyImages, bool>> qryPredicate);
        IEnumerable<ISAPICompanyImages> GetCompanyImages(IUnitOfWork uow);
    }
}
