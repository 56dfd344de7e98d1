/*
 * Queries custom field definitions, which are keyed by field type plus an index within that type.
 * Typed lookups compare the enum's integer value with the stored FieldType. The search override
 * applies a System.Linq.Dynamic.Core string predicate and sorts the result by FieldIndex.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class CustomFieldManager : BusinessObjectManager<ISAPICustomField, CustomField>, ICustomFieldManager
    {
        public CustomFieldManager(IUnitOfWork dataContext) : base(dataContext) { }

        public override ISAPICustomField GetItemById(int id)
        {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }

        public ISAPICustomField GetCustomFieldByTypeIndex(CustomFieldType type, int number)
        {
            // Two rows with the same type and index make SingleOrDefault throw; no match gives
            // null.
            return Table.Where(c => c.FieldType == (int)type && c.FieldIndex == number).SingleOrDefault();
        }

        public IEnumerable<ISAPICustomField> GetCustomFieldByType(CustomFieldType type)
        {
            return Table.Where(c => c.FieldType == (int)type);
        }

        public IEnumerable<ICustomField> GetAllCustomFields()
        {
            var customFields = Table;
            // Returns a materialised array when rows exist and an empty list otherwise, so callers
            // never receive the query itself. The table is enumerated twice, once by Any and once
            // by ToArray.
            return customFields.Any() ? (IEnumerable<ICustomField>)customFields.ToArray() : new List<ISAPICustomField>();
        }

        protected override IEnumerable<CustomField> GetItems(Core.BusinessObjectExpression searchParams)
        {
            IEnumerable<CustomField> customFields = null;

            // With no unit of work the method returns null, not an empty sequence.
            if (this.UnitOfWork != null)
            {
                // searchParams.Query is a string predicate whose placeholders are filled from
                // ParamsArray. OrderBy takes the property name as a string.
                customFields = this.Table.Where(searchParams.Query, searchParams.ParamsArray).OrderBy("FieldIndex");
            }

            return customFields;
        }

    }
}
