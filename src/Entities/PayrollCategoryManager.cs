/*
 * Generic manager for one concrete kind of payroll category, built on a hierarchical manager keyed
 * on PayrollCategoryBase. The protected constructor means it is only created through subclasses
 * that fix TInterface and TEntity.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class PayrollCategoryManager<TInterface, TEntity> : HierarchicalBusinessObjectManager<TInterface, TEntity, PayrollCategoryBase>,
                                                               IPayrollCategoryManager<TInterface>
        where TEntity : PayrollCategoryBase, TInterface, new()
        where TInterface : IPayrollCategoryBase
    {
        protected PayrollCategoryManager(IUnitOfWork dc)
            : base(dc)
        {
        }

        public override TInterface GetItemById(int id)
        {
            // The match is cast to TEntity, so a row of another category kind with this id makes
            // the cast throw; a miss stays null.
            return (TEntity)Table.SingleOrDefault(x => x.RecordID == id);
        }

        public override bool ItemExists(int id)
        {
            // Filtering to TEntity first means an id held by another category kind counts as
            // absent here.
            return Table.OfType<TEntity>().Any(x => x.RecordID == id);
        }
    }
}
