using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Class managing custom fields
    /// </summary>
    public class CustomFieldRepository : Repository<ISAPICustomField>, ICustomFieldRepository
    {
        /// <summary>
        /// Constructor
        /// </summary>
        protected CustomFieldRepository(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// Gets a custom field by type and index
        /// </summary>
        /// <param name="uow">The unit of work</param>
        /// <param name="type">The custom field type to retrieve</param>
        /// <param name="number">The index of the custom field</param>
        /// <returns>Returns a custom field by type and index</returns>
        public ISAPICustomField GetCustomFieldByTypeIndex(IUnitOfWork uow, CustomFieldType type, int number)
        {
            // Type and number together identify one field; the lookup itself is done by the custom
            // field manager.
            return ((ICustomFieldManager) GetManager(uow)).GetCustomFieldByTypeIndex(type, number);

        }

        /// <summary>
        /// Returns every custom field of the given type, whatever its index.
        /// </summary>
        public IEnumerable<ISAPICustomField> GetCustomFieldByType(IUnitOfWork uow, CustomFieldType type)
        {
            return ((ICustomFieldManager) GetManager(uow)).GetCustomFieldByType(type);
        }

        /// <summary>
        /// Gets a new item for type with index
        /// </summary>
        /// <param name="type">The type</param>
        /// <param name="index">The custom field index</param>
        /// <returns>Returns a new item</returns>
        public ISAPICustomField GetNewItem(CustomFieldType type, int index)
        {
            // The enum is stored as its integer value; the field is not saved until it is inserted
            // through the repository.
            return new CustomField {FieldType = (int) type, FieldIndex = index};
        }

        /// <summary>
        /// Returns fields of every type, as the manager provides them.
        /// </summary>
        public IEnumerable<ICustomField> GetAllCustomFields(IUnitOfWork iUnitOfWork)
        {
            return ((ICustomFieldManager) GetManager(iUnitOfWork)).GetAllCustomFields();
        }
    }
}
