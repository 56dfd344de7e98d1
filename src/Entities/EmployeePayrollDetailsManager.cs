/*
 * Looks up employee payroll details by record id in the manager's table.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class EmployeePayrollDetailsManager : BusinessObjectManager<ISAPIEmployeePayrollDetails, EmployeePayrollDetails>, IEmployeePayrollDetailsManager
    {
        public EmployeePayrollDetailsManager(IUnitOfWork dc)
            : base(dc)
        {
        }

        public override ISAPIEmployeePayrollDetails GetItemById(int id)
        {
            // Returns null when nothing matches; duplicate RecordID rows make SingleOrDefault
            // throw.
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
    }
}
