/*
 * Manages custom fields addressed by a CustomFieldType and an index: single lookup, lookup by
 * type, a new field, and a read of all fields.
 */
using System.Collections.Generic;

using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface ICustomFieldRepository : IRepository<ISAPICustomField>
    {
        /// <summary>
        /// The second parameter is named number here but index in GetNewItem.
        /// </summary>
        ISAPICustomField GetCustomFieldByTypeIndex(IUnitOfWork uow, CustomFieldType type, int number);
        IEnumerable<ISAPICustomField> GetCustomFieldByType(IUnitOfWork uow, CustomFieldType type);
        ISAPICustomField GetNewItem(CustomFieldType type, int index);
        IEnumerable<ICustomField> GetAllCustomFields(IUnitOfWork iUnitOfWork);
    }
}
