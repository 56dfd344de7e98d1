/*
 * Manages links between tax codes and collected accounts. It offers lookups by account id or by
 * tax code id, and a check by account for whether any link exists.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    public interface ITaxCodeCollectedAccountManager : IBusinessObjectManager<ISAPITaxCodeCollectedAccount>
    {
        IEnumerable<ISAPITaxCodeCollectedAccount> GetItemsByAccount(int id);
        IEnumerable<ISAPITaxCodeCollectedAccount> GetItemsByTaxCode(int id);
        bool HasAnyItemsByAccount(int id);
    }
}
