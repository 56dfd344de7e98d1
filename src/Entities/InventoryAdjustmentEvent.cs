/*
 * Represents an inventory adjustment event that owns a set of adjustment lines and hands line
 * bookkeeping to a LineCollectionFacet. The lines live in a NotifyingHashSet whose attach and
 * detach callbacks set or clear each line's back-reference, while the line's own setter adds
 * itself to or removes itself from this set. Insert and update preparation, change lists and the
 * attach list each combine the base event's work with the facet's. Cloning copies base state,
 * rebuilds the facet and adds a clone of every line.
 */
using System;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.Services.API.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class InventoryAdjustmentEvent : BusinessEvent, ISAPIInventoryAdjustmentEvent, IInventoryAdjustmentEvent, ICloneable<ISAPIInventoryAdjustmentEvent>, IBaseInventoryBasedEvent, ILineCollection<IInventoryAdjustmentEventLine, ISAPIInventoryAdjustmentEventLine, InventoryAdjustmentEventLine>, ILineCollection
	{
		private bool? _IsDeposited;
		private ICollection<InventoryAdjustmentEventLine> _AdjustmentInventoryEventLine;
		/// <summary>
		/// The facet reaches the line set and the dirty property names only through the delegates
		/// it is given, so those delegates must point at this instance.
		/// </summary>
		private LineCollectionFacet<IInventoryAdjustmentEventLine, ISAPIInventoryAdjustmentEventLine, InventoryAdjustmentEventLine> _lineCollectionFacet;
		[NonSerialized]
		public static int InventoryAdjustmentEvent_TypeId = 10;
		private void OnCreated()
		{
			_lineCollectionFacet = new LineCollectionFacet<IInventoryAdjustmentEventLine, ISAPIInventoryAdjustmentEventLine, InventoryAdjustmentEventLine>(this, () => AdjustmentInventoryEventLine, () => this.DirtyPropertyNames);
		}
		public InventoryAdjustmentEvent()
		{
			// The attach and detach callbacks registered here set or clear each line's
			// InventoryAdjustmentEvent back-reference as it enters or leaves this set.
			_AdjustmentInventoryEventLine = new NotifyingHashSet<InventoryAdjustmentEventLine>(this, attach_AdjustmentInventoryEventLine, detach_AdjustmentInventoryEventLine);
			_Type = 10;
			OnCreated();
		}
		public InventoryAdjustmentEvent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		[Mapped]
		[Column("IsDeposited")]
		public bool? IsDeposited
		{
			get
			{
				return _IsDeposited;
			}
			set
			{
				// Assigning the current value does nothing: no notification and no forced change
				// detection.
				if (_IsDeposited != value)
				{
					this.SendPropertyChanging();
					_IsDeposited = value;
					this.SendPropertyChanged("IsDeposited");
					this.ForceDetectChanges();
				}
			}
		}
		[Mapped]
		public ICollection<InventoryAdjustmentEventLine> AdjustmentInventoryEventLine
		{
			get
			{
				// Gives the lazy loader a chance to fill the collection before it is returned;
				// with neither hook set, the in-memory set is returned as is.
				_LazyLoader?.Load(this, "AdjustmentInventoryEventLine");
				_LoadInvoker?.Invoke(_AdjustmentInventoryEventLine);
				return _AdjustmentInventoryEventLine;
			}
			set
			{
				// Only a replacement that is a NotifyingHashSet is given this entity's services;
				// any other collection is stored without that step.
				_AdjustmentInventoryEventLine = value;
				(value as NotifyingHashSet<InventoryAdjustmentEventLine>)?.InjectEntityServices(this);
				this.ForceDetectChanges();
			}
		}
		private void attach_AdjustmentInventoryEventLine(InventoryAdjustmentEventLine entity)
		{
			this.SendPropertyChanging();
			// If this runs while the line's own setter is adding it, the line already points here
			// and its setter returns early, so the two do not recurse.
			entity.InventoryAdjustmentEvent = this;
		}
		private void detach_AdjustmentInventoryEventLine(InventoryAdjustmentEventLine entity)
		{
			this.SendPropertyChanging();
			entity.InventoryAdjustmentEvent = null;
		}
		/// <summary>
		/// Copy constructor behind Clone: this() builds an empty line set and a facet, which Copy
		/// then replaces and fills.
		/// </summary>
		protected InventoryAdjustmentEvent(InventoryAdjustmentEvent source) : this()
		{
			Copy(source);
		}
		/// <summary>
		/// Exposes the inherited ReversalBusinessEventId under the API name; the read-only
		/// interface views below read through this property.
		/// </summary>
		int? ISAPIInventoryAdjustmentEvent.ReversedInventoryAdjustmentEventId
		{
			get
			{
				return ReversalBusinessEventId;
			}
			set
			{
				ReversalBusinessEventId = value;
			}
		}
		int? IInventoryAdjustmentEvent.ReversedInventoryAdjustmentEventId => ((ISAPIInventoryAdjustmentEvent)this).ReversedInventoryAdjustmentEventId;
		public ISAPIInventoryAdjustmentEvent Clone()
		{
			return new InventoryAdjustmentEvent(this);
		}
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			// Rebinds the facet's delegates to the deserialized instance so its line and
			// dirty-name lookups reach this object.
			_lineCollectionFacet.InjectFuncDelegates(() => AdjustmentInventoryEventLine, () => this.DirtyPropertyNames);
		}
		protected void Copy(InventoryAdjustmentEvent other)
		{
			base.Copy(other);
			// The new facet starts from the source's facet but is bound to this instance's line
			// set and dirty names.
			_lineCollectionFacet = new LineCollectionFacet<IInventoryAdjustmentEventLine, ISAPIInventoryAdjustmentEventLine, InventoryAdjustmentEventLine>(other._lineCollectionFacet, this, () => AdjustmentInventoryEventLine, () => this.DirtyPropertyNames);
			// Reading the source's collection may trigger its lazy load; each line is added as a
			// clone rather than as the source's own instance.
			foreach (InventoryAdjustmentEventLine item in other.AdjustmentInventoryEventLine)
			{
				AdjustmentInventoryEventLine.Add((InventoryAdjustmentEventLine)item.Clone());
			}
		}
		public IList<IInventoryAdjustmentEventLine> Lines => _lineCollectionFacet.Lines;
		public override void OnLoaded()
		{
			base.OnLoaded();
		}
		public override void PrepareForInsert()
		{
			base.PrepareForInsert();
			_lineCollectionFacet.PrepareForInsert();
		}
		public override void PrepareForUpdate()
		{
			base.PrepareForUpdate();
			_lineCollectionFacet.PrepareForUpdate();
		}
		public override IChangeList<IPersistable> GetChangeListForUpdate()
		{
			// Merges the lines' pending changes with the event's own into one change list.
			return _lineCollectionFacet.GetChangeListForUpdate().MergeWith(base.GetChangeListForUpdate());
		}
		public override IChangeList<IPersistable> GetChangeListForDelete()
		{
			return _lineCollectionFacet.GetChangeListForDelete().MergeWith(base.GetChangeListForDelete());
		}
		int VALNEVIK.Huxley.API.Core.IEntity.Id => RecordID;
		int? IBaseInventoryBasedEvent.InventoryCategoryId
		{
			get
			{
				return CategoryId;
			}
			set
			{
				CategoryId = value;
			}
		}
		DateTime IBaseInventoryBasedEvent.InventoryDateOccurred
		{
			get
			{
				return DateOccurred;
			}
			set
			{
				DateOccurred = value;
			}
		}
		string IBaseInventoryBasedEvent.InventoryMemo
		{
			get
			{
				return Memo;
			}
			set
			{
				Memo = value;
			}
		}
		string IBaseInventoryBasedEvent.InventoryEventId
		{
			get
			{
				return EventId;
			}
			set
			{
				EventId = value;
			}
		}
		int? IBaseInventoryBasedEvent.InventoryReversalBusinessEventId => ((ISAPIInventoryAdjustmentEvent)this).ReversedInventoryAdjustmentEventId;
		/// <summary>
		/// Negates every line's amount and unit count; a line with a null Amount or UnitCount
		/// throws, and lines already visited stay reversed.
		/// </summary>
		public void Reverse()
		{
			foreach (InventoryAdjustmentEventLine line in _lineCollectionFacet.Lines)
			{
				line.Reverse();
			}
		}
		public override IEnumerable<IPersistable> GetListForAttach()
		{
			// Yields the event's own attach entries followed by the lines' entries.
			return base.GetListForAttach().Concat(_lineCollectionFacet.GetListForAttach());
		}
		EntityTrackingCollection<IInventoryAdjustmentEventLine, ISAPIInventoryAdjustmentEventLine, InventoryAdjustmentEventLine> ILineCollection<IInventoryAdjustmentEventLine, ISAPIInventoryAdjustmentEventLine, InventoryAdjustmentEventLine>.Lines => _lineCollectionFacet.Lines;
		/// <summary>
		/// The untyped view returns the same facet collection as the typed one.
		/// </summary>
		IEntityTrackingCollection ILineCollection.Lines => ((ILineCollection<IInventoryAdjustmentEventLine, ISAPIInventoryAdjustmentEventLine, InventoryAdjustmentEventLine>)this).Lines;
	}
}
