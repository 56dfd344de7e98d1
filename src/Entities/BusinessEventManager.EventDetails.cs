/*
 * Loads a business event's payment details and event properties from the database and sets them on
 * the event. Each method runs a query through Dapper's SqlMapper, using SQL text chosen for the
 * given connection. It then builds entities from the dynamic rows and assigns them to the event.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using Dapper;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.Utilities.Collections;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public abstract partial class BusinessEventManager<TInterface, TEntity>
        : HierarchicalBusinessObjectManager<TInterface, TEntity, BusinessEvent>,
          IBusinessEventManager<TInterface>,
          IBusinessObjectManager<TInterface>,
          IBusinessObjectManagerBase
        where TInterface : IBusinessEventBase, IBusinessObject
        where TEntity : BusinessEvent, TInterface, new()
    {
        protected void CreatePaymentDetails(
            ISAPIBusinessEventHasPaymentDetails evt, DbConnection connection)
        {
            // The id is cast to int? so a null id still binds as a parameter. Only the first
            // returned row is used.
            dynamic paymentDetailsData = SqlMapper.Query<dynamic>(connection, SqlQueries.Init(connection).PaymentDetails_SelectById, new {@PaymentDetailsId = (int?)evt.PaymentDetailsId}).FirstOrDefault();
            // When no row matches, the method returns early and evt.PaymentDetails is left as it
            // was, not cleared.
            if (paymentDetailsData == null)
            {
                return;
            }
            PaymentDetails paymentDetails = PaymentDetails.CreateFromDynamic(paymentDetailsData);
            TryAttachToContext(paymentDetails);
            evt.PaymentDetails = paymentDetails;
        }


        protected void CreateEventPropertiesForObject(
            ISAPIBusinessEventHasEventProperties evt, int id, DbConnection connection, bool attachToContext = true)
        {
            IEnumerable<dynamic> eventProperties = SqlMapper.Query<dynamic>(connection, SqlQueries.Init(connection).EventProperty_SelectById, new { id = id });
            NotifyingHashSet<EventProperty> props = new NotifyingHashSet<EventProperty>();
            foreach (object epd in eventProperties)
            {
                EventProperty ep = GetEventPropertyCorrectType(epd, attachToContext);
                // Rows for which no event property is built are skipped instead of added as nulls.
                if (ep == null)
                {
                    continue;
                }
                // The back-reference is null when evt is not a BusinessEvent.
                ep.BusinessEvent = evt as BusinessEvent;
                props.Add(ep);
            }
            // The existing collection is replaced. An empty query result gives an empty set, not
            // null.
            evt.EventProperty = props;
        }
    }
}
