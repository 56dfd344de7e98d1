/*
 * Reads the licence row and tells whether the company file has a tracking table, taking that
 * answer from a count returned by a SQL query run with Dapper on the unit of work's connection.
 */
using System.Linq;

using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using Dapper;
using VALNEVIK.Huxley.BusinessLayer.Resources;

using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class LicenceRepository : Repository<ISAPILicence>, ILicenceRepository
    {
        public LicenceRepository(IProductProfile profile) : base(profile)
        {
        }

        public ISAPILicence GetLicence(IUnitOfWork uow)
        {
            var licence = uow.GetTable<Licence>().SingleOrDefault();
            return licence;
        }

        public bool IsCheckOutFile(IUnitOfWork uow)
        {           
            var connection = uow.Connection;

            // Single throws unless the query returns exactly one row; any count above zero marks a
            // check-out file.
            var result = connection.Query<int>(SqlQueries.Init(connection).CompanyFile_HasTrackingTable).Single();

            return result > 0;
        }

    }
}
