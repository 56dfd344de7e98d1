/*
 * Represents a build-item business event that EF Core persists, with a nullable deposited flag and
 * a set of BuildItemEventLine children. Most line work is handed to a LineCollectionFacet, which
 * reads the lines and DirtyPropertyNames through delegates rather than holding them itself. The
 * constructors first create the notifying line set and then the facet. Copy, Clone and
 * deserialization each rebind the facet to the current instance. The insert, update, attach and
 * change-list hooks combine the base event's results with the facet's. Explicit interface members
 * map inventory-event names onto the inherited BusinessEvent properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using BStringType=System.String;
using BInt32Type=System.Int32;
using BDateTimeType=System.DateTime;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class BuildItemEvent : BusinessEvent, ISAPIBuildItemEvent, IBuildItemEvent, ICloneable<ISAPIBuildItemEvent>, IBaseInventoryBasedEvent,
        ISAPIBusinessEventHasEventProperties, ILineCollection<IBuildItemEventLine, ISAPIBuildItemEventLine, BuildItemEventLine>, ILineCollection
    {
        /// <summary>
        /// Holds the same number, 9, that the default constructor writes into _Type, but the two
        /// are set separately, so changing one does not change the other.
        /// </summary>
        [NonSerialized]
        public static int BuildItemEvent_TypeId = 9;
        private bool?                    _IsDeposited;
        private ICollection<BuildItemEventLine> _BuildEventLine;
		private LineCollectionFacet<IBuildItemEventLine, ISAPIBuildItemEventLine, BuildItemEventLine> _lineCollectionFacet;
		
        private void OnCreated()
        {
			// The facet gets lambdas instead of the collection, so each read goes through the
			// BuildEventLine getter with its lazy loading. It also still sees the current set
			// after the setter replaces it.
			_lineCollectionFacet = new LineCollectionFacet<IBuildItemEventLine, ISAPIBuildItemEventLine, BuildItemEventLine>
				(this, () => {return BuildEventLine;}, () => {return DirtyPropertyNames;} );
        }
 
        /// <summary>
        /// Constructor use this to create new business model items. This constructor
        /// creates all the one to many collections and many to parent entity references.
        /// </summary>
        public BuildItemEvent()
        {
            // Adding a line to this set calls attach_BuildEventLine, which points the line back at
            // this event; removing a line calls detach_BuildEventLine, which clears that link.
            _BuildEventLine = new NotifyingHashSet<BuildItemEventLine>(this, attach_BuildEventLine, detach_BuildEventLine); 
            _Type = 9; 
            OnCreated();
        }
        
        /// <summary>
        /// Constructor used to create PI entity with LazyLoaders and LoadInvokers from the persistance layer.
        /// These lazy loaders should only be passed from the persistence layer directly into these entity objects without ever using
        /// a PI type.
        /// </summary>
        public BuildItemEvent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            // Chaining to this() means the line set and facet already exist before the loaders are
            // stored.
            _LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
        }
        
        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("IsDeposited")]
        public bool? IsDeposited
        {
            get { return _IsDeposited; }
            set 
            {            
                // Change notifications fire only on a real change; setting null over null, or true
                // over true, does nothing.
                if(_IsDeposited != value)
                {
                    SendPropertyChanging();              
                    _IsDeposited = value;
                    SendPropertyChanged("IsDeposited");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        public ICollection<BuildItemEventLine> BuildEventLine
        {
            get 
            {
                // Both calls are null-conditional, so an entity made with the default constructor
                // just returns the field without loading.
                _LazyLoader?.Load (this, "BuildEventLine");
                _LoadInvoker?.Invoke(_BuildEventLine);
                return _BuildEventLine;
            }
            set
            {
                // Only a NotifyingHashSet gets entity services injected; any other collection type
                // is stored as given.
                _BuildEventLine = value;
                (value as NotifyingHashSet<BuildItemEventLine>)?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
        
        private void attach_BuildEventLine(BuildItemEventLine entity)
        {
            SendPropertyChanging();
            // SendPropertyChanging runs before the back-reference changes, so the event is
            // reported as changing when its line set changes.
            entity.BuildItemEvent = (BuildItemEvent)this; 
        }
        
        private void detach_BuildEventLine(BuildItemEventLine entity)
        {
            SendPropertyChanging();
            entity.BuildItemEvent = null; 
        }
    
		/// <summary>
		/// this() builds a fresh facet, and Copy then replaces it with one based on the source's
		/// facet.
		/// </summary>
		protected BuildItemEvent(BuildItemEvent source) :this()
        {
            Copy(source);
        }

		[OnDeserialized]
		void OnDeserialized(StreamingContext context)
        {
			// The facet's delegates are injected again here so they read this deserialized
			// instance's lines and dirty names.
			_lineCollectionFacet.InjectFuncDelegates(() => {return BuildEventLine;}, ()=> {return DirtyPropertyNames;});
        }
       	
		public ISAPIBuildItemEvent Clone()
        {
			return new BuildItemEvent(this);
        }
	
		protected void Copy(BuildItemEvent other)
		{
            base.Copy(other);
			// The new facet starts from the other facet's state but is bound to this instance's
			// lines.
			_lineCollectionFacet = new LineCollectionFacet<IBuildItemEventLine, ISAPIBuildItemEventLine, BuildItemEventLine>(
                other._lineCollectionFacet, this, () => {return BuildEventLine;}, () => {return DirtyPropertyNames;} );
            // Reading other.BuildEventLine may trigger the source's lazy load. Each cloned line is
            // added through this event's set, so attach sets its back-reference to the copy rather
            // than the source.
            foreach (var line in other.BuildEventLine)
                BuildEventLine.Add((BuildItemEventLine)line.Clone());
        }
        #region BEGIN PI



        #region Implementation of IEntity

        int VALNEVIK.Huxley.API.Core.IEntity.Id => RecordID;

        #region Implementation of IBaseInventoryBasedEvent

        int? IBaseInventoryBasedEvent.InventoryCategoryId
        {
            get { return CategoryId; }
            set { CategoryId = value; }
        }

        DateTime IBaseInventoryBasedEvent.InventoryDateOccurred
        {
            get { return DateOccurred; }
            set { DateOccurred = value; }
        }

        string IBaseInventoryBasedEvent.InventoryMemo
        {
            get { return Memo; }
            set { Memo = value; }
        }

        string IBaseInventoryBasedEvent.InventoryEventId
        {
            get { return EventId; }
            set { EventId = value; }
        }

        /// <summary>
        /// Resolves through the explicit ISAPIBuildItemEvent property, which maps to
        /// ReversalBusinessEventId.
        /// </summary>
        int? IBaseInventoryBasedEvent.InventoryReversalBusinessEventId => ((ISAPIBuildItemEvent)this).ReversedBuildItemEventId;

        /// <summary>
        /// Clears the 13-period flag, then reverses each line the facet holds, casting it to the
        /// concrete line type.
        /// </summary>
        public void Reverse()
        {
            DateOccurredIs13Period = false;
            foreach (var line in _lineCollectionFacet.Lines)
            {
                ((BuildItemEventLine) line).Reverse();
            }
        }

        #endregion

        public IList<IBuildItemEventLine> Lines => _lineCollectionFacet.Lines;

        int? IBuildItemEvent.ReversedBuildItemEventId => ((ISAPIBuildItemEvent)this).ReversedBuildItemEventId;


        int? ISAPIBuildItemEvent.ReversedBuildItemEventId
        {
            get { return ReversalBusinessEventId; }
            set { ReversalBusinessEventId = value; }
        }

        #endregion
        #region Events

        public override void OnLoaded()
        {
            base.OnLoaded();
        }

        protected override void OnDateOccurredChanging()
        {
            base.OnDateOccurredChanging();
            // Any change to the occurrence date clears the 13-period flag, the same as Reverse
            // does.
            DateOccurredIs13Period = false;
        }

        public override void PrepareForInsert()
		{
			base.PrepareForInsert();
			// The base event is prepared first, then the lines through the facet; PrepareForUpdate
			// follows the same order.
			_lineCollectionFacet.PrepareForInsert();
		}
		
		public override void PrepareForUpdate()
		{
			base.PrepareForUpdate();
			_lineCollectionFacet.PrepareForUpdate();
		}

		public override IEnumerable<IPersistable> GetListForAttach()
		{
			// The list holds the base items followed by the facet's line items.
			return base.GetListForAttach().Concat(_lineCollectionFacet.GetListForAttach());
		}

		public override API.Core.IChangeList<IPersistable> GetChangeListForUpdate()
		{
			// The line changes come from the facet and are merged with the base event's changes;
			// the delete list below is built the same way.
			return _lineCollectionFacet.GetChangeListForUpdate().MergeWith(base.GetChangeListForUpdate());
		}

		public override API.Core.IChangeList<IPersistable> GetChangeListForDelete()
		{
			return _lineCollectionFacet.GetChangeListForDelete().MergeWith(base.GetChangeListForDelete());
		}

		EntityTrackingCollection<IBuildItemEventLine, ISAPIBuildItemEventLine, BuildItemEventLine> ILineCollection<IBuildItemEventLine, ISAPIBuildItemEventLine, BuildItemEventLine>.Lines
        {
			get { return _lineCollectionFacet.Lines; }
        }

        /// <summary>
        /// The non-generic view returns the same typed tracking collection as the generic
        /// interface.
        /// </summary>
        IEntityTrackingCollection ILineCollection.Lines => ((ILineCollection<IBuildItemEventLine, ISAPIBuildItemEventLine, BuildItemEventLine>) this).Lines;

        #endregion            
        #endregion


        /// <summary>
        /// Assigns the backing fields directly, bypassing the property setters, so no change
        /// notifications or detect-changes calls occur. The given line collection is stored as-is,
        /// so this method neither injects entity services nor sets the lines' back-references.
        /// </summary>
        public static BuildItemEvent CreateFromDynamic(dynamic buildItemEventDynamic,
            ICollection<BuildItemEventLine> eventLineBases)
        {
            var buildItemEvent = new BuildItemEvent();
            BusinessEvent.CreateFromDynamic(buildItemEvent, buildItemEventDynamic);
            buildItemEvent._IsDeposited = buildItemEventDynamic.IsDeposited;
            buildItemEvent._BuildEventLine = eventLineBases;
            buildItemEvent._RecordID = buildItemEventDynamic.RecordID;

            return buildItemEvent;
        }
    }
}
