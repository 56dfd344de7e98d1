/*
 * Looks up payment method records by RecordID, with the base manager built on the given unit of
 * work; the base supplies the rest of the behaviour.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class PaymentMethodManager : BusinessObjectManager<ISAPIPaymentMethod, PaymentMethod>, IPaymentMethodManager
    {
        public PaymentMethodManager(IUnitOfWork dataContext) : base(dataContext)
        {
        }
        public override ISAPIPaymentMethod GetItemById(int id)
        {
            // Returns null when no row has this id and throws if more than one does, so RecordID
            // must be unique in Table.
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
    }
}
