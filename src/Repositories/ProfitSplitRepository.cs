/*
 * Looks up profit split records: the account ids in use through a raw SQL query, all records, and
 * the record whose fiscal period contains a given date.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities.ProfitSplit;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.DataAccessLayer.Data;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class ProfitSplitRepository : Repository<IProfitSplit>, IProfitSplitRepository
    {
        public ProfitSplitRepository(IProductProfile profile) : base(profile)
        {
        }
      
        public IEnumerable<int> GetAllUsages(IUnitOfWork uow)
        {
            // ToList runs the query here, not later when the caller enumerates the result.
            IEnumerable<int> list = ((IDynamicQueryContext)uow).ExecuteQuery<int>(SqlQueries.Init(uow.Connection).ProfitSplit_AccountsInUse, null);
            return list.ToList();
        }

        public IEnumerable<IProfitSplit> GetAll(IUnitOfWork uow)
        {
            IEnumerable<IProfitSplit> result = uow.GetTable<ProfitSplit>();
            return result;
        }

        public IProfitSplit GetByDate(IUnitOfWork uow, DateTime asOfDate)
        {
            // A row with FiscalYear Y and LastFiscalMonth L matches dates from month L+1 of year
            // Y-1 to month L of year Y; with Y=2024 and L=6, March 2024 and August 2023 match but
            // July 2024 does not. Among matches the highest fiscal year wins, then the lowest last
            // month, then the latest change; null when none match.
            var result = (from profitSplit in uow.GetTable<ProfitSplit>()

                          where
                              (asOfDate.Year == profitSplit.FiscalYear && asOfDate.Month <= profitSplit.LastFiscalMonth
                               || asOfDate.Year < profitSplit.FiscalYear)
                              &&
                              (asOfDate.Year == profitSplit.FiscalYear - 1 && asOfDate.Month > profitSplit.LastFiscalMonth
                               || asOfDate.Year >= profitSplit.FiscalYear)

                          orderby profitSplit.FiscalYear descending, profitSplit.LastFiscalMonth, profitSplit.LastModified descending
                          select profitSplit).FirstOrDefault();

            return result;
        }
    }
}
