/*
 * Declares data access for superannuation funds, adding a lookup by fund name and a factory for a
 * new system fund.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	public interface ISuperannuationFundRepository : IRepository<ISAPISuperannuationFund>
	{
		ISuperannuationFund GetSuperannuationFundByName(IDataSession dataSession, string fundName);
		ISAPISuperannuationFund GetNewSystemItem();
	}
}
