/*
 * Defines abstract managers for business event templates and their line templates on the
 * hierarchical manager base, which receives the unit of work. The line template manager adds
 * lookup by RecordID, plus insert, update and delete that take the base line interface and cast it
 * to TInterface before calling the base.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public abstract class BusinessEventTemplateManager<TSAPInterface, TEntity>
        : HierarchicalBusinessObjectManager<TSAPInterface, TEntity, BusinessEventTemplate>,
        IBusinessEventTemplateManager<TSAPInterface> 

        where TSAPInterface : ISAPIBusinessEventTemplate
        where TEntity : BusinessEventTemplate, TSAPInterface, new()
    {
        protected BusinessEventTemplateManager(IUnitOfWork dc)
            : base(dc)
        {

        }
    }

    public abstract class BusinessLineTemplateManager<TInterface, TEntity> 
        : HierarchicalBusinessObjectManager<TInterface, TEntity, BusinessEventLineTemplate>,
        IBusinessLineTemplateManager<TInterface>
        where TInterface : IBusinessEventLineTemplate
        where TEntity : BusinessEventLineTemplate, TInterface, new()
    {
        protected BusinessLineTemplateManager(IUnitOfWork dc)
            : base(dc)
        {

        }

        public override TInterface GetItemById(int id)
        {
            // SingleOrDefault yields null when no row has this RecordID and throws if more than
            // one does; the cast to TEntity lets the row return as TInterface.
            return (TEntity)this.Table.SingleOrDefault(x => x.RecordID == id);
        }

        public bool Delete(IBusinessEventLineTemplate line)
        {
            // The cast throws InvalidCastException if the line implements the interface but not
            // TInterface; insert and update below cast the same way.
            return base.Delete((TInterface)line);
        }

        public bool InsertItem(IBusinessEventLineTemplate line)
        {
            return base.InsertItem((TInterface)line);
        }

        public bool UpdateItem(IBusinessEventLineTemplate line)
        {
            return base.UpdateItem((TInterface)line);
        }
    }
}
