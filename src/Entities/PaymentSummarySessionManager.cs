/*
 * Manages payment summary sessions with the generic business-object manager, overriding only the
 * lookup by record id.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using System.Linq;



namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    internal class PaymentSummarySessionManager : BusinessObjectManager<ISAPIPaymentSummarySession, PaymentSummarySession>, IPaymentSummarySessionManager
    {
        public PaymentSummarySessionManager(IUnitOfWork uow) : base(uow) { }

        public override ISAPIPaymentSummarySession GetItemById(int id)
        {
            // SingleOrDefault returns null when nothing matches and throws when several rows share
            // the RecordID.
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
    }
}
