/*
 * Generic base for schedule managers, built on Schedule rows. Subclasses only fix the interface
 * and entity types.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class ScheduleManager<TInterface, TEntity> : HierarchicalBusinessObjectManager<TInterface, TEntity, Schedule>, IScheduleManager<TInterface>
	    where TInterface : ISchedule
	    where TEntity : Schedule, TInterface, new()
	{
		public ScheduleManager(IUnitOfWork dc) : base(dc)
		{
		}

        public override TInterface GetItemById(int id)
		{
            // Returns null if no row matches. Throws on a duplicate ID or on a row whose type is
            // not TEntity.
            return (TInterface)(object)(TEntity)Table.SingleOrDefault(x => x.RecordID == id);
        }
	}
}
