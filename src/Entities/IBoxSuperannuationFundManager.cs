/*
 * Manages superannuation fund records for the Australian payroll entities on the business object
 * manager base. Its only override is the lookup by record number.
 */
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class IBoxSuperannuationFundManager : BusinessObjectManager<ISAPIIBoxSuperannuationFund, IBoxSuperannuationFund>,
                                                 IIBoxSuperannuationFundManager
    {
        public IBoxSuperannuationFundManager(IUnitOfWork dc) : base(dc)
        {
        }

        public override ISAPIIBoxSuperannuationFund GetItemById(int id)
        {
            // Returns null when no row has this id; SingleOrDefault throws if more than one row
            // matches.
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
    }
}
