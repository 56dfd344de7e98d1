/*
 * Manages business event line templates through the hierarchical base, and overrides only the
 * lookup of a single item by record ID.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class BusinessEventLineTemplateManager<TInterface, TEntity> : HierarchicalBusinessObjectManager<TInterface, TEntity, BusinessEventLineTemplate>, IBusinessEventLineTemplateManager<TInterface> 
		where TInterface : IBusinessEventLineTemplate, IBusinessObject
		where TEntity : BusinessEventLineTemplate, TInterface, new()
	{
		public BusinessEventLineTemplateManager(IUnitOfWork dc) : base(dc)
		{
		}

		public override TInterface GetItemById(int id)
        {
            // If no row matches, null passes through both casts. A row that is not a TEntity
            // throws on the downcast. SingleOrDefault throws if more than one row has the ID.
            return (TInterface)(object)(TEntity)Table.SingleOrDefault(x => x.RecordID == id);
        }

    }
}
