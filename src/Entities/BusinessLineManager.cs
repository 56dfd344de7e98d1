/*
 * Declares the generic constraints of the partial event manager, and a line manager that works
 * like the line template manager: lookup by RecordID, plus insert, update and delete that take
 * IBusinessEventLine, cast it to TInterface and pass it to the hierarchical base.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using System.Linq;
using System.Runtime.CompilerServices;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public abstract partial class BusinessEventManager<TInterface, TEntity>
        : HierarchicalBusinessObjectManager<TInterface, TEntity, BusinessEvent>,
          IBusinessEventManager<TInterface>
        where TInterface : IBusinessEventBase, VALNEVIK.Huxley.API.Core.IBusinessObject
        where TEntity : BusinessEvent, TInterface, new()
    {
    }

    public abstract class BusinessLineManager<TInterface, TEntity>
        : HierarchicalBusinessObjectManager<TInterface, TEntity, BusinessEventLine>,
          IBusinessLineManager<TInterface>
        where TInterface : IBusinessEventLine
        where TEntity : BusinessEventLine, TInterface, new()
    {
        protected BusinessLineManager(IUnitOfWork dc)
            : base(dc)
        {
        }

        public override TInterface GetItemById(int id)
        {
            // Returns null when no row matches and throws if RecordID matches more than one row.
            return (TEntity)this.Table.SingleOrDefault(x => x.RecordID == id);
        }

        public bool Delete(IBusinessEventLine line)
        {
            // A line of another IBusinessEventLine type fails this cast with InvalidCastException.
            return base.Delete((TInterface)line);
        }

        public bool InsertItem(IBusinessEventLine line)
        {
            return base.InsertItem((TInterface)line);
        }

        public bool UpdateItem(IBusinessEventLine line)
        {
            return base.UpdateItem((TInterface)line);
        }
    }
}
