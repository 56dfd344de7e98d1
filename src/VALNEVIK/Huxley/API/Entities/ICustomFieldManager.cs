/*
 * Declares custom field lookups: one field by type and number, all fields of a type, and every
 * field as ICustomField.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Collections.Generic;


namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICustomFieldManager : IBusinessObjectManager<ISAPICustomField>
    {
        ISAPICustomField GetCustomFieldByTypeIndex(CustomFieldType type, int number);
        IEnumerable<ISAPICustomField> GetCustomFieldByType(CustomFieldType type);
        IEnumerable<ICustomField> GetAllCustomFields();
    }
}
