/*
 * Navigates links between tax codes. Each ConsolidatedTaxCode row pairs an owner tax code id with
 * an element tax code id, and the lookups filter by either side or by the exact pair.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class ConsolidatedTaxCodeManager : BusinessObjectManager<ISAPIConsolidatedTaxCode, ConsolidatedTaxCode>, IConsolidatedTaxCodeManager
    {
        public ConsolidatedTaxCodeManager(IUnitOfWork dc) : base(dc) { }

        public override ISAPIConsolidatedTaxCode GetItemById(int id)
        {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }

        /// <summary>
        /// Filters by owner id, so it lists the elements that make up one consolidated code.
        /// </summary>
        public IEnumerable<ISAPIConsolidatedTaxCode> GetConsolidatedListByTaxCode(int consolidatedTaxCodeId)
        {
            return Table.Where(consolidatedtc => consolidatedtc.TaxCodeOwnerRecordId == consolidatedTaxCodeId);
        }

        public IEnumerable<ISAPIConsolidatedTaxCode> GetConsolidatedListByTaxCodeChild(int taxCodeId)
        {
            // Works in the reverse direction: it finds every consolidation in which the given tax
            // code appears as an element.
            return Table.Where(consolidatedtc => consolidatedtc.TaxCodeElementRecordId == taxCodeId);
        }

        public ISAPIConsolidatedTaxCode GetConsolidatedTaxCodebyParentChild(int ownerId, int elementId)
        {
            // Returns null when the pair is absent, and throws if the same owner and element pair
            // is stored twice.
            return Table.SingleOrDefault(consolidatedtc => consolidatedtc.TaxCodeOwnerRecordId == ownerId && consolidatedtc.TaxCodeElementRecordId == elementId);
        }




    }
}
