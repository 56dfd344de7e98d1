/*
 * Declares a tax code manager that adds the tax codes for a card and fetching all tax codes,
 * optionally attached to the context.
 */
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ITaxCodeManager : IBusinessObjectManager<ISAPITaxCode>
    {
        IEnumerable<ISAPITaxCode> GetTaxCodesByCard(int cardId);
        IEnumerable<ISAPITaxCode> GetAllItems(bool attachToContext);
    }
}
