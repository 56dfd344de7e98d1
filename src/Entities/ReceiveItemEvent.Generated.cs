/*
 * Holds the stored state of a receive-item event: an optional purchase order link, kept as both a
 * reference and an id, and a set of lines. The default constructor sets the type code to 8 and
 * wraps the lines in a NotifyingHashSet. That set's attach and detach callbacks set or clear each
 * line's back reference. The constructor then builds the line facet over delegates that read the
 * lines and dirty property names when called. Setters raise changing and changed notices and force
 * change detection, and navigation getters ask the lazy loader first. Copying clones every source
 * line into the new instance.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Events;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
	{
	[Serializable]
	public partial class ReceiveItemEvent : BaseTransferEvent
	,ISAPIReceiveItemEvent,
	IReceiveItemEvent,
	ICloneable<ISAPIReceiveItemEvent>,
	ILineCollection<IReceiveItemEventLine, ISAPIReceiveItemEventLine, ReceiveItemEventLine>,
	ILineCollection
		{
		
		#region Members
		
		private int? _SourcePurchaseOrderId;
		private PurchaseOrder _PurchaseOrder;
		private ICollection<ReceiveItemEventLine> _ReceiveItemEventLine;
		private LineCollectionFacet<IReceiveItemEventLine, ISAPIReceiveItemEventLine, ReceiveItemEventLine> _lineCollectionFacet;
		
		#endregion
		
		private void OnCreated()
			{
			// The facet is given delegates rather than the current collection, so it always reads
			// whatever collection the property holds at call time, including one later assigned by
			// the setter.
			_lineCollectionFacet = new LineCollectionFacet<IReceiveItemEventLine, ISAPIReceiveItemEventLine, ReceiveItemEventLine>(this, () => ReceiveItemEventLine, () => DirtyPropertyNames);
			}
		
		public ReceiveItemEvent()
			{
			this._PurchaseOrder = null;
			// Adding a line to this set runs attach_ReceiveItemEventLine, which points the line
			// back at this event; removing one runs detach_ReceiveItemEventLine, which clears that
			// link.
			this._ReceiveItemEventLine = new NotifyingHashSet<ReceiveItemEventLine>(this, attach_ReceiveItemEventLine, detach_ReceiveItemEventLine);
			this._Type = 8;
			// Runs last in the constructor that the lazy-loading and copy constructors both chain
			// to, so every instance gets a facet.
			OnCreated();
			}
		
		#region Framework supporting members

		/// <summary>
		/// Used for lazy loading; chaining to the default constructor means the line set and facet
		/// already exist before the loaders are stored.
		/// </summary>
		public ReceiveItemEvent(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
			{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
			}
		#endregion

		#region Properties
		
		///<remarks>System.Nullable`1[[System.Int32]]</remarks>
		[Column("SourcePurchaseOrderId")]
		[MappedAttribute]
		public int? SourcePurchaseOrderId
			{
			get
				{
			
				return _SourcePurchaseOrderId;
				}
			set
				{
				// Assigning the current value does nothing, so no notices are raised and change
				// detection is not forced.
				if (_SourcePurchaseOrderId != value)
					{
					this.SendPropertyChanging();
					this._SourcePurchaseOrderId = value;
					this.SendPropertyChanged("SourcePurchaseOrderId");
					((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		
		///<remarks>PurchaseOrder</remarks>
		[MappedAttribute]
		public PurchaseOrder PurchaseOrder
			{
			get
			{
			// The reference is loaded through the lazy loader, when one was supplied, on every
			// read; the load invoker then receives the current value, which may still be null.
			_LazyLoader?.Load(this, "PurchaseOrder");
			_LoadInvoker?.Invoke(_PurchaseOrder);
			return _PurchaseOrder;
			}
			set
				{
				if (!ReferenceEquals(_PurchaseOrder, value))
					{
					this.SendPropertyChanging();
					this._PurchaseOrder = value;
					this.SendPropertyChanged("PurchaseOrder");
					// Keeps the id in step with the reference: assigning a purchase order whose
					// RealId is 42 sets the id to 42, and assigning null clears it. The field is
					// written directly, so no notice for SourcePurchaseOrderId is raised.
					_SourcePurchaseOrderId = value != null ? (int?)((IEntityServices)value).RealId : null;
					((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		
		///<remarks>ReceiveItemEventLine</remarks>
		[MappedAttribute]
		public ICollection<ReceiveItemEventLine> ReceiveItemEventLine
			{
			get
			{
			_LazyLoader?.Load(this, "ReceiveItemEventLine");
			_LoadInvoker?.Invoke(_ReceiveItemEventLine);
			return _ReceiveItemEventLine;
			}
			set
				{
				// There is no equality check here, so every assignment forces change detection;
				// only a NotifyingHashSet gets this entity's services injected, and other
				// collection types are stored as given.
				this._ReceiveItemEventLine = value;
				if (value is NotifyingHashSet<ReceiveItemEventLine> notifyingCollection) 
				    notifyingCollection.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
				}
			}
		#endregion
		
		#region Association Fixup
		
		private void attach_ReceiveItemEventLine(ReceiveItemEventLine entity)
			{
			this.SendPropertyChanging();
			entity.ReceiveItemEvent = this;
			}
			
		private void detach_ReceiveItemEventLine(ReceiveItemEventLine entity)
			{
			this.SendPropertyChanging();
			entity.ReceiveItemEvent = null;
			}
		#endregion
		
		#region Base Copy, Copy Constructor and Clone methods

		protected ReceiveItemEvent(ReceiveItemEvent source)
			: this()
			{
			Copy(source);
			}

		public ISAPIReceiveItemEvent Clone()
			{
			return new ReceiveItemEvent(this);
			}
		
		/// <summary>
		/// After deserialization the facet's delegates are injected again so they read this
		/// instance's lines and dirty property names.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
			{
			_lineCollectionFacet.InjectFuncDelegates(() => ReceiveItemEventLine, () => DirtyPropertyNames);
			}

		public void Copy(ReceiveItemEvent source)
			{
			base.Copy(source);
			// Replaces the facet the constructor built with one created from the source's facet
			// but bound to this instance's lines.
			_lineCollectionFacet = new LineCollectionFacet<IReceiveItemEventLine, ISAPIReceiveItemEventLine, ReceiveItemEventLine>(source._lineCollectionFacet, this, () => ReceiveItemEventLine, () => DirtyPropertyNames);
			// Each line is cloned rather than shared; adding the clone goes through the set's
			// attach callback, which sets its back reference to this event instead of the source.
			foreach (var item in source.ReceiveItemEventLine)
			{
			this.ReceiveItemEventLine.Add((ReceiveItemEventLine)item.Clone());
			}
			}
		#endregion
		}
	}
