/*
 * Holds one activity transaction row and its lines for the Entity Framework mapping, and keeps two
 * views of those lines: the mapped ActivityTransactionLine set, which the context loads and
 * tracks, and the Lines list given to API callers. OnLoaded builds Lines from the mapped set after
 * a load, and PrepareForInsert pushes Lines back into the mapped set before an insert, so the two
 * views are only brought together at those two points. Every mapped setter raises
 * PropertyChanging, stores the value, raises PropertyChanged and then asks the injected detector
 * to rescan. Services arrive through the constructor or SetServices and are dropped by
 * ClearServices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Linq;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.TimeBilling;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	[Table("ActivityTransaction")]
	public class ActivityTransaction :
		BusinessObject,
		IBusinessEntity,
		INotifyPropertyChanging,
		INotifyPropertyChanged,
		IEntityServices,
		ISAPIActivityTransaction,
		IActivityTransaction,
		ILoadable
	{
		#region Private Fields

		[NonSerialized]
		private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

		private int _RecordID;
		private byte[] _ChangeCtr;
		private DateTime? _ActivityTransactionDate;
		private ICollection<ActivityTransactionLine> _ActivityTransactionLine;

		[NonSerialized]
		protected ILazyLoader _LazyLoader;

		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;

		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		#endregion

		#region Extensibility Method Declarations

		private void OnCreated()
		{
			// Routes every SendPropertyChanged call of this object to OnPropertyChangedEvent as
			// well as to outside listeners.
			PropertyChanged += OnPropertyChangedEvent;
		}

		#endregion

		#region Constructors

		public ActivityTransaction()
		{
			// The set is handed the attach and detach handlers below so that adding or removing a
			// line can be mirrored on that line's ActivityTransaction reference.
			_ActivityTransactionLine = new NotifyingHashSet<ActivityTransactionLine>(
				this,
				attach_ActivityTransactionLine,
				detach_ActivityTransactionLine
			);

			OnCreated();
		}

		public ActivityTransaction(
			ILazyLoader lazyLoader,
			ILoadInvoker loadInvoker
		) : this()
		{
			// Services passed here take priority, because SetServices fills only slots that are
			// still null.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion

		#region Model

		[Mapped]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get { return _RecordID; }
			set
			{
				if ((_RecordID != value))
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				// For a byte array, != compares references, so assigning a new array with the same
				// bytes still raises both events and a rescan.
				if ((_ChangeCtr != value))
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("ActivityTransactionDate", TypeName = "datetime")]
		public DateTime? ActivityTransactionDate
		{
			get { return _ActivityTransactionDate; }
			set
			{
				if (_ActivityTransactionDate != value)
				{
					if (value != null)
					{
						// Accepts only dates in the range that SQL Server datetime can hold;
						// DateTime.MinValue, for example, falls below it and throws before any
						// event is raised or the field changes.
						if (value.Value < (DateTime) SqlDateTime.MinValue || value.Value > (DateTime) SqlDateTime.MaxValue)
						{
							throw new HuxleyDataException(ExceptionCodes.BusinessLayerErrors_OutOfRangeMoneyValue, "Invalid Date", value);
						}
					}

					SendPropertyChanging();
					_ActivityTransactionDate = value;
					SendPropertyChanged("ActivityTransactionDate");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Starts empty on a new object; it is filled from the mapped set in OnLoaded and given its
		/// own copy in Copy.
		/// </summary>
		private EntityTrackingCollection<IActivityTransactionLine, ISAPIActivityTransactionLine, ActivityTransactionLine> _lines = new EntityTrackingCollection<IActivityTransactionLine, ISAPIActivityTransactionLine, ActivityTransactionLine>();

		[Mapped]
		public ICollection<ActivityTransactionLine> ActivityTransactionLine
		{
			get
			{
				// Both hooks are optional; with neither set, the getter returns the field as it
				// stands, such as the empty set a new object starts with.
				_LazyLoader?.Load(this, "ActivityTransactionLine");
				_LoadInvoker?.Invoke(_ActivityTransactionLine);
				return _ActivityTransactionLine;
			}
			set
			{
				// A collection that is not a NotifyingHashSet is stored as given and has no
				// services injected; unlike the scalar setters, this one raises no change events.
				_ActivityTransactionLine = value;
				(value as NotifyingHashSet<ActivityTransactionLine>)?.InjectEntityServices(this);
				((IEntityServices) this).ForceDetectChanges();
			}
		}

		#endregion

		#region Initialization

		void IEntityServices.SetServices(
			Func<ILazyLoader> lazyLoader,
			Func<ILoadInvoker> loadInvoker,
			Func<IForceDetectChanges> forceDetectChanges
		)
		{
			// Each factory is only called when its slot is empty, so services already present are
			// kept and factories are not invoked needlessly.
			if (_LazyLoader == null) _LazyLoader = lazyLoader();
			if (_LoadInvoker == null) _LoadInvoker = loadInvoker();
			if (_ForceDetectChanges == null) _ForceDetectChanges = forceDetectChanges();
		}

		void IEntityServices.ClearServices()
		{
			// Once cleared, ForceDetectChanges does nothing and the navigation getters return
			// their fields without loading.
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		int IEntityServices.RealId
		{
			get { return _RecordID; }
		}

		void IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}

		void IEntityServices.ResetEntityId()
		{
			// Writes the field directly, so no change events fire and no rescan is requested.
			_RecordID = default(int);
		}

		public override int Id
		{
			get { return RecordID; }
		}

		#endregion
		
		#region INotifyPropertyChanging Members

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		protected virtual void SendPropertyChanging()
		{
			if (PropertyChanging != null)
			{
				// All properties share one argument object with an empty name, so PropertyChanging
				// listeners cannot tell which property is about to change.
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		#endregion

		#region INotifyPropertyChanged Members

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region Association Handlers

		private void attach_ActivityTransactionLine(ActivityTransactionLine entity)
		{
			SendPropertyChanging();
			// Setting the line's parent also writes its ActivityTransactionId from this object's
			// RealId, which is still 0 on an unsaved transaction.
			entity.ActivityTransaction = this;
		}

		private void detach_ActivityTransactionLine(ActivityTransactionLine entity)
		{
			SendPropertyChanging();
			entity.ActivityTransaction = null;
		}

		#endregion

		#region Copy

		protected ActivityTransaction(ActivityTransaction source) : this()
		{
			// this() runs first, so the copy gets its own fresh mapped line set and event
			// subscription before the values are copied across.
			Copy(source);
		}

		protected void Copy(ActivityTransaction other)
		{
			CopyEntity(other);
			// The clone gets its own copy of _lines, so edits to Lines on one object do not show
			// on the other.
			_lines = other._lines.Clone();
		}

		#endregion

		#region Clone

		public ISAPIActivityTransaction Clone()
		{
			return new ActivityTransaction(this);
		}

		#endregion

		#region ILoadable

		public void OnLoaded()
		{
			// Reading ActivityTransactionLine can trigger the lazy load first; building a new
			// tracking collection replaces anything added to Lines before this call.
			_lines = new EntityTrackingCollection<IActivityTransactionLine, ISAPIActivityTransactionLine, ActivityTransactionLine>(ActivityTransactionLine.Cast<IActivityTransactionLine>()); 
		}

		#endregion

		#region IPersistable Members

		public override void PrepareForInsert()
		{
			base.PrepareForInsert();
			// Every item in Lines is cast to ActivityTransactionLine, so Lines may only hold that
			// concrete type when inserting; each line is added to the mapped set and then prepared
			// for insert itself.
			foreach (var line in Lines)
			{
				ActivityTransactionLine.Add((ActivityTransactionLine)line);
				((ActivityTransactionLine)line).PrepareForInsert();
			}
		}

		public override IChangeList<IPersistable> GetChangeListForDelete()
		{
			// The transaction comes first in the list, followed by the delete items of each line
			// in the mapped set.
			var itemsForDelete = new List<IPersistable>() { this };
			foreach (IPersistable line in ActivityTransactionLine)
			{
				itemsForDelete.AddRange(line.GetChangeListForDelete().ItemsToDelete);
			}
			return new ChangeList<IPersistable>(null, itemsForDelete);
		}
		#endregion

		#region IActivityTransaction

		/// <summary>
		/// Returns the live tracking collection itself, so callers edit it directly.
		/// </summary>
		public IList<IActivityTransactionLine> Lines { get { return _lines; } }

		#endregion
	}
}
