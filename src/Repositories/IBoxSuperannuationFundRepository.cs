/*
 * Reads superannuation fund records for a data session by loading every item the base repository
 * returns and casting each one to the concrete IBoxSuperannuationFund type.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class IBoxSuperannuationFundRepository : Repository<ISAPIIBoxSuperannuationFund>, IIBoxSuperannuationFundRepository
    {
        internal IBoxSuperannuationFundRepository(IProductProfile productProfile) : base(productProfile)
        {
        }

        public IEnumerable<IBoxSuperannuationFund> CompareSuperannuationFundWithIBoxSuperFunds(IDataSession dataSession, string IBoxSuperFundID)
        {
            // ToList materialises all items here. The Cast that follows is lazy, so an item that
            // is not an IBoxSuperannuationFund throws only when the caller enumerates the result.
            var results = GetAllItems((IUnitOfWork)dataSession).ToList();
            return results.Cast<IBoxSuperannuationFund>();
        }
    }
}
