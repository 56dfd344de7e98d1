/*
 * Represents an inventory move event whose lines sit in a tracking collection kept apart from the
 * NonFinancialInventoryEventLine navigation collection. OnLoaded rebuilds the tracking collection
 * from the loaded navigation lines, and PrepareForInsert pushes the tracked lines into the
 * navigation collection. The attach, update and delete methods read the tracking collection to
 * build their entity lists and merge them with the base class results. Reverse negates each
 * tracked line, and Clone copies the event and its lines through a shared clone context.
 */
using System;
using VALNEVIK.Huxley.API;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using VALNEVIK.Huxley.Utilities;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class InventoryMoveEvent : NonFinancialInventoryEvent, IInventoryMoveEvent, VALNEVIK.Huxley.Services.API.Entities.ISAPIInventoryMoveEvent, IInventoryBasedEvent, VALNEVIK.Huxley.Utilities.Context.ILoadable
	{
		[NonSerialized]
		public static int InventoryMoveEvent_TypeId = 3;
		protected EntityTrackingCollection<IInventoryMoveEventLine, VALNEVIK.Huxley.Services.API.Entities.ISAPIInventoryMoveEventLine, InventoryMoveEventLine> _trackedInventoryMoveEventLines = new EntityTrackingCollection<IInventoryMoveEventLine, VALNEVIK.Huxley.Services.API.Entities.ISAPIInventoryMoveEventLine, InventoryMoveEventLine>();
		public InventoryMoveEvent()
		{
			this._Type = InventoryMoveEvent_TypeId;
		}

		public InventoryMoveEvent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		protected InventoryMoveEvent(InventoryMoveEvent source)
			: this()
		{
			Copy(source);
		}

		int? IBaseInventoryBasedEvent.InventoryCategoryId
		{
			get
			{
				return InventoryCategoryId;
			}
			set
			{
				InventoryCategoryId = value;
			}
		}

		DateTime IBaseInventoryBasedEvent.InventoryDateOccurred
		{
			get
			{
				return InventoryDateOccurred;
			}
			set
			{
				InventoryDateOccurred = value;
			}
		}

		string IBaseInventoryBasedEvent.InventoryMemo
		{
			get
			{
				return InventoryMemo;
			}
			set
			{
				InventoryMemo = value;
			}
		}

		string IBaseInventoryBasedEvent.InventoryEventId { get { return InventoryEventId; } set { InventoryEventId = value; } }

		/// <summary>
		/// A move event reports no reversal event id; this getter always returns null.
		/// </summary>
		int? IBaseInventoryBasedEvent.InventoryReversalBusinessEventId { get { return null; } }

		public override void Reverse()
		{
			// Walks the tracked collection, not the navigation collection, calling each line's own
			// Reverse.
			foreach (var line in this._trackedInventoryMoveEventLines)
			{
				((InventoryMoveEventLine)line).Reverse();
			}
		}

		public IEnumerable<IInventoryBasedEventLine> InventoryEventLines => Lines.Cast<IInventoryBasedEventLine>();

		public VALNEVIK.Huxley.Services.API.Entities.ISAPIInventoryMoveEvent Clone()
		{
			return new InventoryMoveEvent(this);
		}

		int VALNEVIK.Huxley.API.Core.IEntity.Id { get { return this.RecordID; } }

		public IList<IInventoryMoveEventLine> Lines
		{
			get
			{
				return this._trackedInventoryMoveEventLines;
			}
		}

		public void OnLoaded()
		{
			// Replaces the tracked collection with one built from the loaded navigation lines,
			// each cast to IInventoryMoveEventLine; a line of another type makes the cast throw.
			this._trackedInventoryMoveEventLines =
				new EntityTrackingCollection<IInventoryMoveEventLine, VALNEVIK.Huxley.Services.API.Entities.ISAPIInventoryMoveEventLine, InventoryMoveEventLine>(this.NonFinancialInventoryEventLine.Cast<IInventoryMoveEventLine>());
		}

		protected void Copy(InventoryMoveEvent other)
		{
			Copy((NonFinancialInventoryEvent)other);

			// One clone context serves both to clone the tracked lines and to resolve each source
			// line. The navigation collection is therefore filled through that context rather than
			// with separate copies.
			using (var cloneContext = other._trackedInventoryMoveEventLines.NewCloneContext())
			{
				this._trackedInventoryMoveEventLines = other._trackedInventoryMoveEventLines.Clone(cloneContext);

				foreach (var line in other.NonFinancialInventoryEventLine.Cast<IInventoryMoveEventLine>())
				{
					this.NonFinancialInventoryEventLine.Add((NonFinancialInventoryEventLine)cloneContext.Resolve(line));
				}
			}
		}

		public override IEnumerable<IPersistable> GetListForAttach()
		{
			// Lines flagged IsNew are left out; only existing tracked lines are attached, after
			// the base list.
			var lines = new List<IPersistable>(this._trackedInventoryMoveEventLines.Where(l => !l.IsNew).Cast<IPersistable>());
			return base.GetListForAttach().Concat(lines);
		}

		public override void PrepareForInsert()
		{
			base.PrepareForInsert();

			// Copies the tracked lines into the navigation collection for insertion; each tracked
			// line must be a NonFinancialInventoryEventLine for the cast to succeed.
			this.NonFinancialInventoryEventLine.AddRange(this._trackedInventoryMoveEventLines.Cast<NonFinancialInventoryEventLine>());
		}

		public override IChangeList<IPersistable> GetChangeListForUpdate()
		{
			var insertedEntities = new List<IPersistable>();
			var updatedEntities = new List<IPersistable>();
			// The tracked collection sorts its own lines into the two lists, and these are then
			// merged with the base class change list.
			this._trackedInventoryMoveEventLines.GetChangeListForUpdate(insertedEntities, updatedEntities);
			return new ChangeList<IPersistable>(insertedEntities, updatedEntities).MergeWith(base.GetChangeListForUpdate());
		}

		public override IChangeList<IPersistable> GetChangeListForDelete()
		{
			var insertedEntities = new List<IPersistable>();
			// The event itself goes into the deleted list first, followed by whatever the tracked
			// collection adds.
			var deletedEntities = new List<IPersistable> { this };
			this._trackedInventoryMoveEventLines.GetChangeListForDelete(insertedEntities, deletedEntities);
			return new ChangeList<IPersistable>(insertedEntities, deletedEntities).MergeWith(base.GetChangeListForDelete());
		}
	}
}
