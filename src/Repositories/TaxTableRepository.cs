/*
 * Looks up tax tables through a unit of work and hands out new tax table lines from the
 * repository's factory. Description lookups can be narrowed to one calendar day of revision. The
 * revision date shared by the most tables can be found by grouping.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class TaxTableRepository : Repository<ISAPITaxTable>, ITaxTableRepository
    {
        #region Internal State

        /// <summary>
        /// Casts the base factory on every access, so a factory of another type fails at first use
        /// rather than at construction.
        /// </summary>
        private ITaxTableFactory Factory { get { return (ITaxTableFactory)GetFactory(); } }

        #endregion

        #region Construction

        protected TaxTableRepository(IProductProfile profile) : base(profile)
        {
        }

        #endregion

        #region Building new objects

        public ISAPITaxTableLine GetNewLine()
        {
            return Factory.GetNewLine();
        }
        #endregion

        #region Specialised queries

        public ISAPITaxTable GetTaxTableByDescription(IUnitOfWork uow, string description)
        {
            return GetTaxTableByDescription(uow, description, null);
        }

        public ISAPITaxTable GetTaxTableByDescription(IUnitOfWork uow, string description, DateTime? revisionDate)
        {
            // With a date, a row matches when its RevisionDate falls from the start of that day up
            // to, but not including, the start of the next day, so the time of day passed in has
            // no effect.
            var selectQuery = revisionDate != null ?
                                    uow.GetTable<TaxTable>().Where(t => (t.Description == description) &&
                                    (t.RevisionDate >= revisionDate.Value.StartOfDay()) && (t.RevisionDate < revisionDate.Value.StartOfNextDay())) :
                                    uow.GetTable<TaxTable>().Where(t => t.Description == description);

            // Returns null when nothing matches.
            return selectQuery.FirstOrDefault();
        }

        #endregion

        public DateTime? GetRevisionDate(IUnitOfWork uow)
        {
            // Counts tables per revision date and keeps the largest group. For example, three
            // tables on one date and one on another yield the first date. Ties are not ordered
            // beyond the count.
            var results = uow.GetTable<TaxTable>().GroupBy(_ => _.RevisionDate)
                .Select(x => new { RevisionDate = x.Key, Count = x.Count() })
                .OrderByDescending(_ => _.Count)
                .FirstOrDefault();

            // An empty table gives no group, so the result is null.
            return results?.RevisionDate;
        }
    }
}
