using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using Dapper;
using Dapper;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Enums;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Manager class for the BuildItemEvent business entity.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class implements a partial version of the
	/// <see cref="BuildItemEvent"/> business object.
	/// </para>
	/// <para>
	/// The constructor of this class must always accept a single argument of type
	/// <see cref="IUnitOfWork"/>.  The base class will set the appropriate instance
	/// of the unit of work (based on the two class generic constructor).  Inside of the
	/// constructors for this class you must always call the class base constructor
	/// passing in the unit of work, by using the base constructor call.  e.g.
	/// (": base(unitOfWork)", see the constructor below).
	/// </para>
	/// </remarks>
	public class BuildItemEventManager : BusinessEventManager<ISAPIBuildItemEvent, BuildItemEvent>, IBuildItemEventManager
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BuildItemEventManager"/> class.
		/// </summary>
		/// <param name="dc">  
		/// <para>
		/// The dc.
		/// </para>
		/// </param>
		public BuildItemEventManager(IUnitOfWork dc) : base(dc) {}

		/// <summary>
        /// Gets an Event Object of type 'BuildItemEvent' 
        /// by expecting it to be containt the Id given. 
		/// </summary>
		/// <param name="id">The unique identifier.</param>
        /// <returns>BuildItemEvent Event Object, otherwise null.</returns>
		public override ISAPIBuildItemEvent GetItemById(int id)
		{
			// The cast assumes the unit of work also implements IDataContext. Any other
			// implementation throws InvalidCastException here.
			var connection = ((IDataContext)UnitOfWork).Connection;
			// This is the event type code for build item events, sent with the id so the query
			// does not match another kind of business event that shares the record id.
			var eventType = BuildItemEvent.BuildItemEvent_TypeId;

			// Only the header row is read at this point. The lines and properties are loaded
			// further down, and only when the cache does not already hold a current copy.
			var record = connection.Query<dynamic>(SqlQueries.Init(connection).BusinessEvent_SelectByRecordId, new { Id = id, TemplateType = eventType }).FirstOrDefault();
			// A missing header means no build item event has this id, so null is returned and no
			// lines are queried.
			if (record == null)
			{
				return null;
			}

			// Use the cached event when its change counter is still current.
			ulong changeCtr = ((byte[])record.ChangeCtr).ToUlong();
			// The cache hit counts only when the stored object's change counter matches the one
			// just read, so a row that has changed since it was cached is loaded again.
			BuildItemEvent item = ((ICacheableBusinessObjectContext)UnitOfWork).GetFromCache<BuildItemEvent>(id, changeCtr);
			if (item != null)
			{
				return item;
			}

			var lines = new List<BuildItemEventLine>();
			// The cast expects CreateBusinessEventLines to return the same List type it is given.
			// Any other collection type throws here.
			lines = (List<BuildItemEventLine>)CreateBusinessEventLines(id, connection, lines);

			item = BuildItemEvent.CreateFromDynamic(record, new NotifyingHashSet<BuildItemEventLine>(lines));
			// The item is attached to the context before tax transactions and properties are
			// loaded, so anything loaded later can bind to the tracked instance.
			TryAttachToContext<BusinessEvent>(item);
			LazyLoadTaxTransactions(lines);
			CreateEventPropertiesForObject(item, id, connection, true);

			foreach (var line in lines)
			{
				// Each line is pointed back at the event built above it. The event has to exist
				// before this loop runs.
				line.UpdateParent(item);
			}

			// OnLoaded fires only after the lines and properties are in place, so handlers see the
			// complete event. The item is cached after that, so any fully loaded instance can be
			// reused.
			item.InvokeOnLoaded();
			((ICacheableBusinessObjectContext)UnitOfWork).InsertIntoCache(item);

			return item;
		}
	}
}
