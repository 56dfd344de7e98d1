/*
 * Supplies id and duplicate-cheque lookups for events: the existence and cheque checks run named
 * SQL queries through Dapper on the unit of work's connection, while lookup by id filters the
 * inherited table by entity type.
 */
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using Dapper;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public abstract partial class BusinessEventManager<TInterface, TEntity> :
            HierarchicalBusinessObjectManager<TInterface, TEntity, BusinessEvent>, IBusinessEventManager<TInterface>

        where TInterface : IBusinessEventBase, IBusinessObject
        where TEntity : BusinessEvent, TInterface, new()
    {


        public bool IsDuplicateChequeExists(ISAPIBaseTransferEvent eventToValidate)
        {
            var eventId = eventToValidate.EventId;
            var id = eventToValidate.Id;
            var accountId = eventToValidate.AccountId;

            // The event's EventId, Id and AccountId are the query parameters; First throws if the
            // query returns no rows.
            var result = UnitOfWork.Connection.Query<dynamic>(SqlQueries.Init(UnitOfWork.Connection).BusinessEvent_IsDuplicateChequeExists, new { eventId, id, accountId });

            return result.First().NumberRecords > 0;
        }

        protected BusinessEventManager(IUnitOfWork dc) : base(dc) { }


        /// <summary>
        /// Gets base event by its id. 
        /// </summary>
        /// <param name="id">Event's PrimaryKey</param>
        /// <returns>BaseEvent object.</returns> 
        public override TInterface GetItemById(int id)
        {
            // OfType limits the search to TEntity rows, so an id that belongs to another event
            // type returns default.
            return Table.OfType<TEntity>().FirstOrDefault(x => x.RecordID == id);
        }

        public override bool ItemExists(int id)
        {
            var conn = UnitOfWork.Connection;
            var result = conn.Query<dynamic>(SqlQueries.Init(conn).BusinessEvent_SelectExistsRecordId, new { id });

            // Any Count above zero on the first row means the id exists.
            return result.First().Count > 0;
        }

    }
}
