/*
 * Manages the links between tax codes and the accounts that record collected tax. Its lookups key
 * on the tax code, on the account, or on both.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class TaxCodeCollectedAccountManager : BusinessObjectManager<ISAPITaxCodeCollectedAccount, TaxCodeCollectedAccount>, ITaxCodeCollectedAccountManager
    {
        public TaxCodeCollectedAccountManager(IUnitOfWork dc) : base(dc) { }

        public override ISAPITaxCodeCollectedAccount GetItemById(int id)
        {
            // Keys on TaxCodeId, not RecordID. Returns null when the tax code has no row and
            // throws if it has more than one.
            return Table.SingleOrDefault(x => x.TaxCodeId == id);
        }

        public IEnumerable<ISAPITaxCodeCollectedAccount> GetItemsByAccount(int id)
        {
            return Table.Where(t => t.AccountRecordId == id);
        }

        public IEnumerable<ISAPITaxCodeCollectedAccount> GetItemsByTaxCode(int id)
        {
            // Leaves out rows whose AccountRecordId is null, so only rows linked to an account are
            // returned.
            return Table.Where(t => t.TaxCodeId == id && t.AccountRecordId != null);
        }

        public bool HasAnyItemsByAccount(int id)
        {
            return Table.Any(t => t.AccountRecordId == id);
        }
    }
}
