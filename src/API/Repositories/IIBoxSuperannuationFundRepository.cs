/*
 * Repository for ISAPIIBoxSuperannuationFund records that adds one comparison lookup driven by a
 * data session and a fund id.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IIBoxSuperannuationFundRepository : IRepository<ISAPIIBoxSuperannuationFund>
    {
        /// <summary>
        /// Takes an IBox super fund id string and returns concrete IBoxSuperannuationFund entities,
        /// not the ISAPI interface type.
        /// </summary>
        IEnumerable<IBoxSuperannuationFund> CompareSuperannuationFundWithIBoxSuperFunds(IDataSession dataSession, string IBoxSuperFundID);
    }
}
