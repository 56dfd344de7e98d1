/*
 * Loads a draft entity of one concrete type and fills in its child lines and event properties.
 * GetItemById reads through the unit of work, while the two loaders run SQL with Dapper on a
 * connection the caller passes in. Each returned dynamic row is turned into a typed object: lines
 * are chosen by their Type code, and properties by which value column is non-null. Created
 * properties can be attached to the context when asked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Utilities.Collections;
using Dapper;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public abstract class DraftEntityManager<TInterface, TEntity> : HierarchicalBusinessObjectManager<TInterface, TEntity, DraftEntity>
        where TInterface : IDraftEntity, IBusinessObject
        where TEntity : DraftEntity, TInterface, new()
    {
        public DraftEntityManager(IUnitOfWork dc) : base(dc) { }

        public override TInterface GetItemById(int id)
        {
            // OfType narrows the shared DraftEntity table to TEntity, so an id that belongs to
            // another subtype gives default (null) just as a missing id does.
            return
                UnitOfWork.GetTable<DraftEntity>()
                    .OfType<TEntity>()
                    .FirstOrDefault(x => x.RecordID == id);
        }

        /// <summary>
        /// Appends to the list the caller supplies and returns that same list; nothing already in
        /// it is removed.
        /// </summary>
        protected IList CreateDraftEntityLines(
            int id,
            DbConnection connection,
            IList draftEntityLines)
        {
            var rows = connection.Query(
                SqlQueries.Init(connection).DraftEntityLine_SelectById,
                new
                {
                    ID = id
                });

            foreach (var draftEntityLine in rows)
            {
                // An unrecognised Type throws here, so one bad row ends the loop and leaves the
                // lines read so far in the list.
                DraftEntityLine entity = CreateDynamicDraftEntityLineTypes(draftEntityLine);
                draftEntityLines.Add(entity);
            }
            return draftEntityLines;
        }

        protected static DraftEntityLine CreateDynamicDraftEntityLineTypes(dynamic draftEntityLine)
        {
            // The Type column is cast to int and then to LineType; any code outside the five cases
            // below reaches the default branch.
            var type = (LineType)(int) draftEntityLine.Type;

            switch (type)
            {
                case LineType.SaleHeader:
                    return DraftSaleEventHeaderLine.CreateFromDynamic(draftEntityLine);
                case LineType.SaleSubTotal:
                    return DraftSaleEventSubTotalLine.CreateFromDynamic(draftEntityLine);
                case LineType.SaleFreight:
                    return DraftSaleEventFreightLine.CreateFromDynamic(draftEntityLine);
                case LineType.SaleItem:
                    return DraftSaleEventItemLine.CreateFromDynamic(draftEntityLine);
                case LineType.Sale:
                    return DraftSaleEventLine.CreateFromDynamic(draftEntityLine);

                default:
                    throw new HuxleyApplicationException("Incorrect type found from search");
            }
        }

        protected void CreateEventPropertiesForObject(ISAPIDraftEntityHasEventProperties ent, int id, DbConnection connection, bool attachToContext = true)
        {
            var rows = connection.Query(
                SqlQueries.Init(connection).DraftEntityProperty_SelectById,
                new
                {
                    ID = id
                });

            // A new set is built and then assigned over ent.DraftEntityProperty, so the properties
            // the entity held before are replaced rather than merged.
            var newList = new NotifyingHashSet<DraftEntityProperty>();
            foreach (object draftEntityProperty in rows)
            {
                var prop = GetEventPropertyCorrectType(draftEntityProperty, attachToContext);
                // Rows with no value column set give null and are skipped.
                if (prop == null)
                {
                    continue;
                }
                // The back reference is null when ent is not a DraftEntity.
                prop.DraftEntity = ent as DraftEntity;
                newList.Add(prop);
            }

            ent.DraftEntityProperty = newList;
        }

        private DraftEntityProperty GetEventPropertyCorrectType(dynamic draftEntityProperty, bool attachToContext)
        {
            // The checks run one after another and each non-null column overwrites the earlier
            // choice, so the last match wins; a row with both ValueString and ValueDateTime set
            // becomes a DateTime property.
            DraftEntityProperty property = null;

            if (draftEntityProperty.ValueString != null)
            {
                property = DraftEntiyyPropertyString.CreateFromDynamic(draftEntityProperty);
            }
            if (draftEntityProperty.ValueInt != null)
            {
                property = DraftEntityPropertyInt.CreateFromDynamic(draftEntityProperty);
            }
            if (draftEntityProperty.ValueBool != null)
            {
                property = DraftEntityPropertyBool.CreateFromDynamic(draftEntityProperty);
            }
            if (draftEntityProperty.ValueFloat != null)
            {
                property = DraftEntityPropertyFloat.CreateFromDynamic(draftEntityProperty);
            }
            if (draftEntityProperty.ValueInt != null)
            {
                property = DraftEntityPropertyInt.CreateFromDynamic(draftEntityProperty);
            }
            if (draftEntityProperty.ValueLong != null)
            {
                // A ValueLong row is built with the base DraftEntityProperty factory.
                property = DraftEntityProperty.CreateFromDynamic(draftEntityProperty);
            }
            if (draftEntityProperty.ValueDateTime != null)
            {
                property = DraftEntityPropertyDateTime.CreateFromDynamic(draftEntityProperty);
            }

            // Attaching happens only when the caller asks for it and a property was created.
            if (attachToContext && property != null)
            {
                TryAttachToContext(property);
            }
            return property;
        }
    }
}
