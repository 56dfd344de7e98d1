/*
 * Declares consolidated tax code lookups in two directions: by the consolidated code's id, and by
 * the id of a child tax code.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IConsolidatedTaxCodeManager : IBusinessObjectManager<ISAPIConsolidatedTaxCode>
    {
        IEnumerable<ISAPIConsolidatedTaxCode> GetConsolidatedListByTaxCode(int consolidatedTaxCodeId);
        IEnumerable<ISAPIConsolidatedTaxCode> GetConsolidatedListByTaxCodeChild(int taxCodeId);
    }
}
