using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using System;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Repository for TaxTableData
    /// </summary>
    public class TaxTableDataRepository : Repository<ISAPITaxTableData>, ITaxTableDataRepository
    {
        public TaxTableDataRepository(IProductProfile profile) : base(profile)
        {
        }

        /// <summary>
        /// Get TaxTableData for the provided date. Takes into account the product version the company file was created in, as taxtable data may not be supported on old products
        /// </summary>
        /// <returns>one TaxTableData item representing the tax table rates at the provided date. The most recent revision to the week for the provided date is returned.</returns>
        public ISAPITaxTableData GetTaxTableDataForDate(IUnitOfWork uow, DateTime date, Version version)
        {
            // A row applies when its revision date is on or before the given date and its minimum
            // product version is at or below the given version, for example 2017.3 accepts rows
            // needing 2017.1 or 2016.9 but not 2017.4. The newest revision wins, then the highest
            // data version, then the highest minimum version. Null is returned when no row
            // applies.
            return uow.GetTable<TaxTableData>()
                  .Where(ttd => date >= ttd.RevisionDate &&
                        (version.Major == ttd.MinProductMajorVersion && version.Minor >= ttd.MinProductMinorVersion ||
                            version.Major > ttd.MinProductMajorVersion))
                  .OrderByDescending(ttd => ttd.RevisionDate)
                  .ThenByDescending(ttd => ttd.DataVersion)
                  .ThenByDescending(ttd => ttd.MinProductMajorVersion)
                  .ThenByDescending(ttd => ttd.MinProductMinorVersion)
                  .FirstOrDefault();
        }
    }
}
