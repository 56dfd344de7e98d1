/*
 * Manages tax table records on the non-hierarchical base, and overrides only the lookup by record
 * ID.
 */
using System.Linq.Expressions;

using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class TaxTableManager : BusinessObjectManager<ISAPITaxTable, TaxTable>, ITaxTableManager
	{
		public TaxTableManager(IUnitOfWork dc) : base(dc)
		{
		}

        public override ISAPITaxTable GetItemById(int id)
		{
            // SingleOrDefault gives null for an unknown ID and throws when two rows share it.
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
	}
}
