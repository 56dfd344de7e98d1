/*
 * Maps a ReportBatch table row to an entity whose scalar setters raise changing and changed
 * notifications and then ask an injected service to force change detection. Its ReportBatchLine
 * collection is a NotifyingHashSet handed attach and detach callbacks that set or clear each
 * line's back-reference. A LineCollectionFacet is created in OnCreated and rebuilt on Copy and
 * after deserialization; it reads that collection through delegates and supplies the Lines views
 * and the line-level part of attach, insert, update and delete preparation, which each override
 * combines with the base result. Lazy loading, load invocation and change detection come from
 * three non-serialized services, set by the constructor or SetServices and removed by
 * ClearServices.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.Core;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{

	/// <summary>
	/// There are no comments for VALNEVIK.Huxley.BusinessLayer.Entities.ReportBatch in the schema.
	/// </summary>
	[Serializable]
	[Table("ReportBatch")]
	public class ReportBatch : BusinessObject
		,IBusinessEntity
		,INotifyPropertyChanging
		,INotifyPropertyChanged
		,IEntityServices
		,VALNEVIK.Huxley.Services.API.Entities.ISAPIReportBatch
		,VALNEVIK.Huxley.API.Entities.IReportBatch
		,VALNEVIK.Huxley.API.Core.IAggregateRoot
		,System.IEquatable<VALNEVIK.Huxley.API.Core.IDomainObject>
		,VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.Services.API.Entities.ISAPIReportBatch>
		,VALNEVIK.Huxley.BusinessLayer.API.ILineCollection<VALNEVIK.Huxley.API.Entities.IReportBatchLine, VALNEVIK.Huxley.Services.API.Entities.ISAPIReportBatchLine, ReportBatchLine>
		,VALNEVIK.Huxley.BusinessLayer.API.ILineCollection
	{
		private int _RecordID;
		private Byte[] _ChangeCtr;
		private string _BatchName;
		/// <summary>
		/// Shared by every SendPropertyChanging call, so raising that event allocates no new args
		/// object.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		/// <summary>
		/// Backing set for the lines; the setter can replace it wholesale, and only a
		/// NotifyingHashSet replacement gets entity services injected.
		/// </summary>
		private ICollection<ReportBatchLine> _ReportBatchLine;


		/// <summary>
		/// Each of the three services is optional: every use checks for null, so without them the
		/// entity still works but does no lazy loading, load invocation or forced change detection.
		/// </summary>
		[NonSerialized()]
		protected ILazyLoader _LazyLoader;

		[NonSerialized()]
		protected ILoadInvoker _LoadInvoker;

		[NonSerialized()]
		protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// Built in OnCreated, rebuilt in Copy and given fresh delegates in OnDeserialized, so it
		/// always reads this instance's collection and dirty names.
		/// </summary>
		private VALNEVIK.Huxley.BusinessLayer.Utilities.LineCollectionFacet<VALNEVIK.Huxley.API.Entities.IReportBatchLine, VALNEVIK.Huxley.Services.API.Entities.ISAPIReportBatchLine, ReportBatchLine> _lineCollectionFacet;

		/// <summary>
		/// The facet gets lambdas rather than values, so it reads ReportBatchLine and
		/// DirtyPropertyNames at the time of use, including after the collection setter swaps in a
		/// new set.
		/// </summary>
		private void OnCreated()
		{
			_lineCollectionFacet = new VALNEVIK.Huxley.BusinessLayer.Utilities.LineCollectionFacet<VALNEVIK.Huxley.API.Entities.IReportBatchLine, VALNEVIK.Huxley.Services.API.Entities.ISAPIReportBatchLine, ReportBatchLine>(this, () => ReportBatchLine, () => DirtyPropertyNames);
			this.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChangedEvent);
		}

		public ReportBatch() : base() 
		{
			// Created before OnCreated so the collection is never null once construction finishes;
			// the set receives this entity and the two callbacks below.
			_ReportBatchLine = new NotifyingHashSet<ReportBatchLine>(this, attach_ReportBatchLine, detach_ReportBatchLine);
			OnCreated();
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so the collection and facet exist before
		/// the services are stored; SetServices later keeps these instead of overwriting them.
		/// </summary>
		public ReportBatch(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

	    /// <summary>
	    /// There are no comments for RecordID in the schema.
	    /// </summary>
		[MappedAttribute]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get
			{
				return _RecordID;
			}
			set
			{
				// Every mapped setter keeps this order: skip if unchanged, raise PropertyChanging,
				// assign, raise PropertyChanged with the name, then force change detection.
				// Assigning the current value raises nothing.
				if(_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

	    /// <summary>
	    /// There are no comments for ChangeCtr in the schema.
	    /// </summary>
		[MappedAttribute]
		[Timestamp]
		[Column("ChangeCtr")]
		public Byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				// For a byte array != compares references, so a different array holding identical
				// bytes still counts as a change and raises both events.
				if(_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

	    /// <summary>
	    /// There are no comments for BatchName in the schema.
	    /// </summary>
		[MappedAttribute]
		[StringLength(255)]
		[Column("BatchName")]
		public string BatchName
		{
			get
			{
				return _BatchName;
			}
			set
			{
				if(_BatchName != value)
				{
					SendPropertyChanging();
					_BatchName = value;
					SendPropertyChanged("BatchName");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

	    /// <summary>
	    /// There are no comments for ReportBatchLine in the schema.
	    /// </summary>
		[MappedAttribute]
		public ICollection<ReportBatchLine> ReportBatchLine
		{
			get
			{
				// Every read first asks the EF Core lazy loader to load this navigation by name,
				// then passes the collection to the load invoker; with neither service set it just
				// returns the field.
				if(_LazyLoader != null)
				{
					_LazyLoader.Load(this, "ReportBatchLine");
				}

				if(_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_ReportBatchLine);
				}

				return _ReportBatchLine;
			}
			set
			{
				// No comparison with the old collection and no property events here; the new value
				// is stored, wired up only if it is a NotifyingHashSet, and change detection is
				// forced.
				_ReportBatchLine = value;
				if(value is NotifyingHashSet<ReportBatchLine>)
				{
					((NotifyingHashSet<ReportBatchLine>)value).InjectEntityServices(this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		/// <summary>
		/// Returns the key field directly; ReportBatchLine copies it into BatchId when attached, so
		/// a batch without a key yet gives 0.
		/// </summary>
		int IEntityServices.RealId
		{
			get
			{
				return _RecordID;
			}
		}

		[field:NonSerializedAttribute]
		public event PropertyChangingEventHandler PropertyChanging;

		[field:NonSerializedAttribute]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// When the line already points to this batch, as during ReportBatchLine's own setter, the
		/// assignment finds no change and does nothing further.
		/// </summary>
		private void attach_ReportBatchLine(ReportBatchLine entity)
		{
			this.SendPropertyChanging();
			entity.ReportBatch = this;
		}

		/// <summary>
		/// The line's setter nulls its field before removing itself, so a call arriving from that
		/// path finds nothing to change.
		/// </summary>
		private void detach_ReportBatchLine(ReportBatchLine entity)
		{
			this.SendPropertyChanging();
			entity.ReportBatch = null;
		}

		/// <summary>
		/// Fills only services that are still null, so ones given to the constructor win, and each
		/// factory is called only for a missing service.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if(_LazyLoader == null)
			{
				_LazyLoader = lazyLoader();
			}

			if(_LoadInvoker == null)
			{
				_LoadInvoker = loadInvoker();
			}

			if(_ForceDetectChanges == null)
			{
				_ForceDetectChanges = forceDetectChanges();
			}
		}

		/// <summary>
		/// Afterwards the collection getter stops loading and ForceDetectChanges does nothing until
		/// SetServices runs again.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			if(_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}


		/// <summary>
		/// Writes the field directly, so no change events fire and no change detection is forced;
		/// Id and RealId then read 0.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}

		/// <summary>
		/// this() first builds a fresh collection and a facet bound to this instance; Copy then
		/// replaces that facet.
		/// </summary>
		protected ReportBatch(ReportBatch source) : this()
		{
			Copy(source);
		}

		public override int Id
		{
			get
			{
				return RecordID;
			}
		}

		public IList<VALNEVIK.Huxley.API.Entities.IReportBatchLine> Lines { get { return _lineCollectionFacet.Lines; } }

		public VALNEVIK.Huxley.Services.API.Entities.ISAPIReportBatch Clone() { return new ReportBatch(this); }
		/// <summary>
		/// The new facet is built from the source's facet but with delegates that read this
		/// instance's collection and dirty names, so the clone never reads the source's collection.
		/// </summary>
		protected void Copy(ReportBatch reportBatch)
		{
			this.CopyEntity(reportBatch);
			_lineCollectionFacet = new VALNEVIK.Huxley.BusinessLayer.Utilities.LineCollectionFacet<VALNEVIK.Huxley.API.Entities.IReportBatchLine, VALNEVIK.Huxley.Services.API.Entities.ISAPIReportBatchLine, ReportBatchLine>(reportBatch._lineCollectionFacet, this, () => ReportBatchLine, () => DirtyPropertyNames);
		}

		/// <summary>
		/// Event fields and the three services are not serialized and come back null; this
		/// reattaches the facet's delegates, and services must be supplied again through
		/// SetServices.
		/// </summary>
		[System.Runtime.Serialization.OnDeserialized]
		void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
		{
			_lineCollectionFacet.InjectFuncDelegates(() => ReportBatchLine, () => DirtyPropertyNames);
		}

		/// <summary>
		/// Both explicit Lines views resolve to the same facet collection; the non-generic one
		/// casts to the generic interface and reads it.
		/// </summary>
		VALNEVIK.Huxley.BusinessLayer.Utilities.EntityTrackingCollection<VALNEVIK.Huxley.API.Entities.IReportBatchLine, VALNEVIK.Huxley.Services.API.Entities.ISAPIReportBatchLine, ReportBatchLine> VALNEVIK.Huxley.BusinessLayer.API.ILineCollection<VALNEVIK.Huxley.API.Entities.IReportBatchLine, VALNEVIK.Huxley.Services.API.Entities.ISAPIReportBatchLine, ReportBatchLine>.Lines { get { return this._lineCollectionFacet.Lines; } }

		VALNEVIK.Huxley.BusinessLayer.API.IEntityTrackingCollection VALNEVIK.Huxley.BusinessLayer.API.ILineCollection.Lines { get { return ((VALNEVIK.Huxley.BusinessLayer.API.ILineCollection<VALNEVIK.Huxley.API.Entities.IReportBatchLine, VALNEVIK.Huxley.Services.API.Entities.ISAPIReportBatchLine, ReportBatchLine>)this).Lines; } }

		/// <summary>
		/// Get a list of all IPersistable objects that are to be tracked through the transaction,
		/// so that they will be updated once a transaction commits successfully, e.g. reset modified
		/// and primary key values, ChangeCounter, etc.
		/// </summary>
		/// <returns>List of objects to track through the transaction</returns>
		public override IEnumerable<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetListForAttach()
		{
			// Base objects come first, followed by the facet's line objects.
			return base.GetListForAttach().Concat(_lineCollectionFacet.GetListForAttach());
		}

		/// <summary>
		/// Carry out any preparation for an insert operation.
		/// </summary>
		public override void PrepareForInsert()
		{
			// The batch itself is prepared before its lines; PrepareForUpdate keeps the same
			// order.
			base.PrepareForInsert();
			_lineCollectionFacet.PrepareForInsert();
		}

		public override VALNEVIK.Huxley.BusinessLayer.API.Core.IChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetChangeListForDelete()
		{
			// The lines' change list is the receiver and the base list is merged into it;
			// GetChangeListForUpdate builds its list the same way.
			return _lineCollectionFacet.GetChangeListForDelete().MergeWith(base.GetChangeListForDelete());
		}

		/// <summary>
		/// Carry out any preparation for an update operation.
		/// </summary>
		public override void PrepareForUpdate()
		{
			base.PrepareForUpdate();
			_lineCollectionFacet.PrepareForUpdate();
		}

		public override VALNEVIK.Huxley.BusinessLayer.API.Core.IChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetChangeListForUpdate()
		{
			return _lineCollectionFacet.GetChangeListForUpdate().MergeWith(base.GetChangeListForUpdate());
		}
	}
}
