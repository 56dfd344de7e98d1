/*
 * Looks up customer selling details by record id in the manager's table.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class CustomerSellingDetailsManager : BusinessObjectManager<ISAPICustomerSellingDetails, CustomerSellingDetails>, ICustomerSellingDetailsManager
    {
        public CustomerSellingDetailsManager(IUnitOfWork dc)
            : base(dc)
        { }

        public override ISAPICustomerSellingDetails GetItemById(int id)
        {
            // SingleOrDefault returns null when no row matches and throws
            // InvalidOperationException if several share the id.
            return Table.SingleOrDefault<CustomerSellingDetails>(x => x.RecordID == id);
        }
    }
}
