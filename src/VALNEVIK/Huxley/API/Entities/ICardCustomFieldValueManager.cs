/*
 * Declares a manager for card custom field values that adds a lookup of the values for one card
 * id.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICardCustomFieldValueManager : IBusinessObjectManager<ISAPICardCustomFieldValue>
    {
        IEnumerable<ISAPICardCustomFieldValue> GetCardCustomFieldValueTypes(int CardId);
    }
}
