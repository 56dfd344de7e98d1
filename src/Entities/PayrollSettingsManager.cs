/*
 * Manages payroll settings records with the generic business-object manager, overriding only the
 * lookup by record id.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class PayrollSettingsManager : BusinessObjectManager<ISAPIPayrollSettings, PayrollSettings>, IPayrollSettingsManager
    {
        public PayrollSettingsManager(IUnitOfWork dc) : base(dc) { }

        public override ISAPIPayrollSettings GetItemById(int id)
        {
            // Returns null when the id is absent and throws InvalidOperationException if it
            // matches more than one row.
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
    }
}
